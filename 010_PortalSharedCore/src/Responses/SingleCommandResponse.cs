/*
 * Extends CommandResponse with the id of the single entity a command touched; the non-generic form
 * fixes the key to int. Each constructor forwards to the matching CommandResponse one, so the
 * success and exception rules are those of the base. Only the constructors that take a bool and an
 * id set EntityId.
 */
namespace Portal.Shared.Core.Responses
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class SingleCommandResponse : SingleCommandResponse<int>
    {
        public SingleCommandResponse()
        {
        }

        /// <summary>
        /// Deserializing the non-generic type goes through this two-argument constructor, which
        /// passes no exceptions.
        /// </summary>
        [JsonConstructor]
        public SingleCommandResponse(bool success, int entityId)
            : base(success, entityId)
        {
        }

        public SingleCommandResponse(Exception ex)
            : base(ex)
        {
        }

        public SingleCommandResponse(IEnumerable<Exception> exceptions)
            : base(exceptions)
        {
        }
    }

    /// <summary>
    /// The command response contains the entity's id
    /// and a successfull boolean result.
    /// </summary>
    public class SingleCommandResponse<TKey> : CommandResponse<TKey>
    where TKey : IEquatable<TKey>
    {
        public TKey EntityId { get; private set; }

        /// <summary>
        /// Leaves Success false and EntityId at its default, for example 0 for int keys.
        /// </summary>
        public SingleCommandResponse()
        {
        }

        public SingleCommandResponse(bool success, TKey entityId)
            : base(success)
        {
            this.EntityId = entityId;
        }

        public SingleCommandResponse(Exception ex)
            : base(ex)
        {
        }

        public SingleCommandResponse(IEnumerable<Exception> exceptions)
            : base(exceptions)
        {
        }

        [JsonConstructor]
        public SingleCommandResponse(bool success, TKey entityId, Exception ex, IEnumerable<Exception> exceptions)
            : base(success, ex, exceptions)
        {
            this.EntityId = entityId;
        }
    }
}
