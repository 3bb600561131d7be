/*
 * Compares two objects of the same runtime type property by property and returns one ChangeLog
 * entry for each public property whose text value differs. It skips a fixed set of audit names,
 * any names the caller adds, and virtual properties that can be overridden. Guid properties are
 * resolved to code titles through the injected ICodesService before they are compared, so entries
 * show titles rather than ids. The code-service members the class also carries all throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Portal.Gateways.Users.Core.Models;
using Portal.Presentation.Users.Business.Services;
using Portal.Shared.Core.Models;

namespace ZalbeVex.Shared.Helper
{
    public class ChangeLogHelper : IChangeLogHelper
    {
        /// <summary>
        /// Fixed base names. Each GetChanges call copies this list, so names passed to one call
        /// never carry over to the next.
        /// </summary>
        private List<string> ignoreList;
        private readonly ICodesService _codesService;

        public ChangeLogHelper(ICodesService codesService)
        {
            // Audit and bookkeeping properties that never produce an entry. Names passed to
            // GetChanges are also ignored, for that call only.
            ignoreList = new List<string>();
            ignoreList.Add("Created");
            ignoreList.Add("CreatedBy");
            ignoreList.Add("Modified");
            ignoreList.Add("ModifiedBy");
            ignoreList.Add("ObjectState");
            ignoreList.Add("OverallExperience");
            _codesService = codesService;
        }

        public async Task<List<ChangeLog>> GetChanges(object oldEntry, object newEntry, List<string> IgnoreList = null)
        {
            List<ChangeLog> logs = new List<ChangeLog>();
            List<string> ignored = new List<string>(ignoreList);
            if (IgnoreList != null)
            {
                ignored.AddRange(IgnoreList);
            }
            // Both entries must be non-null, since GetType is called on each. Objects of different
            // runtime types, even a base class and a derived class, yield an empty list rather
            // than an error.
            Type oldType = oldEntry.GetType();
            Type newType = newEntry.GetType();
            if (oldType != newType)
            {
                return logs;
            }
            PropertyInfo[] oldProperties = oldType.GetProperties();
            PropertyInfo[] newProperties = newType.GetProperties();
            // Read once, so every entry from one call carries the same local timestamp.
            DateTime dateChanged = DateTime.Now;
            string className = oldEntry.GetType().Name;

            foreach (PropertyInfo oldProperty in oldProperties)
            {
                // A property is compared only when it is not ignored, has the same name and type
                // on both sides, and its first accessor is non-virtual or sealed. Interface
                // implementations count as sealed, while overridable virtual properties are
                // skipped.
                PropertyInfo matchingProperty = newProperties
                .FirstOrDefault(x => !ignored.Contains(oldProperty.Name) && x.Name == oldProperty.Name
                    && x.PropertyType == oldProperty.PropertyType && (!x.GetAccessors()[0].IsVirtual || x.GetAccessors()[0].IsFinal));

                if (matchingProperty != null)
                {

                    string oldValue = oldProperty.GetValue(oldEntry)?.ToString();
                    string newValue = matchingProperty.GetValue(newEntry)?.ToString();
                    // Only exact Guid properties are looked up; a Guid? property has a different
                    // type name and is compared as raw id text. Example: StatusId moving from a
                    // code titled Pending to one titled Approved logs Pending to Approved, while
                    // two different ids with the same title log nothing.
                    if (oldProperty.PropertyType.ToString() == "System.Guid")
                    {
                        if (oldValue != null)
                        {

                            // One service call is made for each non-null side, and the returned
                            // code's Title is read directly.
                            Code oldProperyCode = await _codesService.GetById(new Guid(oldValue));

                            oldValue = oldProperyCode.Title;
                        }
                        if (newValue != null)
                        {
                            Code newProperyCode = await _codesService.GetById(new Guid(newValue));
                            newValue = newProperyCode.Title;
                        }
                    }

                    if (matchingProperty != null && oldValue != newValue)
                    {

                        logs.Add(new ChangeLog
                        {
                            DateChanged = dateChanged,
                            ClassName = className,
                            PropertyName = matchingProperty.Name,
                            OldValue = oldValue,
                            NewValue = newValue

                        });;
                    }
                }
            }
            return logs;
        }

        /// <summary>
        /// These members throw NotSupportedException; GetChanges reads codes only through
        /// _codesService.
        /// </summary>
        public Task<List<Code>> GetAll()
        {
            throw new NotSupportedException();
        }

        public Task<List<Summary>> GetAllCategories()
        {
            throw new NotSupportedException();
        }

        public Task<List<Code>> GetByCategories(List<string> categories, bool activeOnly = true)
        {
            throw new NotSupportedException();
        }

        public Task<List<Code>> GetByCategory(string name)
        {
            throw new NotSupportedException();
        }

        public Task<Code> GetById(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<object> SaveCode(Code code, string userName)
        {
            throw new NotSupportedException();
        }
    }

}
