/*
 * Marks a media service over T, a Media<TKey>, adding no members to IBaseService.
 */
using System;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Domain.Interfaces
{
    public interface IMediaService<T, TKey> : IBaseService
        where T : Media<TKey>
        where TKey : IEquatable<TKey>
    {
    }
}
