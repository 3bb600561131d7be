/*
 * Project assignment record; ProjectID shares the assignment's own key type TKey.
 */
using System;

namespace Portal.Shared.Core.Interfaces
{
   public interface IProjectAssignations<TKey> where TKey : IEquatable<TKey>
    {
        TKey ProjectAssignationId { get; set; }
        TKey ProjectID { get; set; }
        DateTime StartDate { get; set; }
        DateTime CompletionDate { get; set; }
      
    }
}
