/*
 * Generic media service for one Media<TKey> subtype. It only stores that type's repository and
 * inherits page size and unit of work from BaseService; it declares no members beyond its
 * constructor.
 */
using System;
using Portal.Shared.Core.Helpers;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using Portal.Shared.Data.Interfaces;
using Portal.Shared.Domain.Extentions;
using Portal.Shared.Domain.Interfaces;

namespace Portal.Shared.Domain.Services
{
    public class MediaService<T, TKey> : BaseService, IMediaService<T, TKey>
        where T : Media<TKey>
        where TKey : IEquatable<TKey>
{
        private readonly IRepository<T> _mediaRepository;

        public MediaService(IServiceDependencies sd, IRepository<T> mediaRepository) : base(sd)
        {
            _mediaRepository = mediaRepository;
        }
    }
}
