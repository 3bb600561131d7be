/*
 * Extends the Identity user with an integer key, audit fields and an object state.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Interfaces;
using System;

namespace Portal.Microservices.Accounts.Core.Models
{
    public class User : IdentityUser<int>, IEntity<int>, IStateful
    {
        /// <summary>
        /// EmployeeId and EntityId both read and write Id, so setting any one of the three changes
        /// all of them.
        /// </summary>
        public int EmployeeId
        {
            get { return Id; }
            set { Id = value; }
        }

        public DateTime Created { get; set; }
        public string CreatedBy { get; set; }
        public DateTime Modified { get; set; }
        public string ModifiedBy { get; set; }

        public ObjectState ObjectState { get; set; }

        public int EntityId { get { return Id; } set { Id = value; } }
    }
}
