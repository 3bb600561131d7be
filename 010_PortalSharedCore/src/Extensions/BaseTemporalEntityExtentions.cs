using System;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Core.Extensions
{
    /// <summary>
    /// Provides auto-management of Effective/Expiration dates.
    /// </summary>
    public static class BaseTemporalEntityExtentions
    {
        /// <summary>
        /// Removes redunancy and keeps data consistent for Entity Effective and Expiration dates.
        /// 
        /// - If there is no Effective Date, then there is no Expiration Date.
        /// - If there is an Effective Date, but Expiration Date is blank, set a contrived future date so
        ///   business logic can be applied uniformly
        /// </summary>
        /// <param name="entity">A Portal Entity object</param>
        public static void ManageEffectiveDates(this BaseTemporalEntity entity)
        {
            // A missing Effective date and a default(DateTime) are treated the same, and both
            // clear the range.
            if ((entity.Effective ?? default(DateTime)) == default(DateTime) ||
                 entity.Effective == null)
            {
                entity.Effective = null;
                // Expiration is cleared as well so that a range never has an end without a start.
                entity.Expiration = null;
            }
            else
            {
                // A missing or default end gets a fixed far-future date, so every started range
                // has an end.
                if ((entity.Expiration ?? default(DateTime)) == default(DateTime) ||
                     entity.Expiration == null)
                {
                    // Set a contrived future date to simplify business logic for dates/overlaps
                    // An effective date MUST have an expiration date in order for the
                    // PortalDbContext.SetBaseTemporalEntityValues method to function
                    entity.Expiration = new DateTime(2040, 12, 31);
                }
            }
        }

        /// <summary>
        /// Removes redunancy and keeps data consistent for Entity Effective and Expiration dates.
        /// 
        /// - If there is no Effective Date, then there is no Expiration Date.
        /// - If there is an Effective Date, but Expiration Date is blank, set a contrived future date so
        ///   business logic can be applied uniformly
        /// </summary>
        /// <param name="entity">A Portal Entity object</param>
        public static void ManageEffectiveDates<TKey>(this BaseTemporalEntity<TKey> entity) where TKey : IEquatable<TKey>
        {
            // Same rules as the non-generic overload, for entities with a typed key.
            if ((entity.Effective ?? default(DateTime)) == default(DateTime) ||
                 entity.Effective == null)
            {
                entity.Effective = null;
                entity.Expiration = null;
            }
            else
            {
                // A blank end is filled in only when a start exists.
                if ((entity.Expiration ?? default(DateTime)) == default(DateTime) ||
                     entity.Expiration == null)
                {
                    // Set a contrived future date to simplify business logic for dates/overlaps
                    // An effective date MUST have an expiration date in order for the
                    // PortalDbContext.SetBaseTemporalEntityValues method to function
                    entity.Expiration = new DateTime(2040, 12, 31);
                }
            }
        }
    }
}
