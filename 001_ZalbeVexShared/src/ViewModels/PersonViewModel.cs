/*
 * Turns one employee record into titled groups of name-value properties. The constructor fills
 * General, Phone, Online and Address groups in that order, resolving code ids to titles through
 * ConvertCodes against the supplied code list, and keeps a group only if at least one value
 * survived. PropertyGroup.Add drops blank values, so missing fields simply vanish. Personal phone
 * and street addresses are added only when App.IsManager is true. BaseEmployee and IsEdit raise
 * change notifications; the other properties do not.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using Xamarin.Forms;

namespace ZalbeVex.Shared.ViewModels
{
    public class PersonViewModel : BaseViewModel
    {
        private BaseEmployee _baseEmployee;
        public List<Code> Codes { get; set; }
        public ObservableCollection<BaseEmployee> Employees { get; set; }
        public string Manager { get; set; }
        /// <summary>
        /// The setter raises PropertyChanged only when the reference changes; assigning the same
        /// object does nothing.
        /// </summary>
        public BaseEmployee BaseEmployee
        {
            get => _baseEmployee;
            set
            {
                if (_baseEmployee == value)
                    return;

                _baseEmployee = value;
                OnPropertyChanged(nameof(BaseEmployee));
            }
        }

        public ObservableCollection<PropertyGroup> PropertyGroups { get; private set; }

        /// <summary>
        /// person must be non-null; Codes is assigned before the groups are built because every
        /// ConvertCodes call reads it.
        /// </summary>
        public PersonViewModel(BaseEmployee person, List<Code> codes, string ReportingManager)
        {
            if (person == null)
                throw new ArgumentNullException(nameof(person));

            BaseEmployee = person;
            Codes = codes;
            Manager = ReportingManager;
            PropertyGroups = new ObservableCollection<PropertyGroup>();
            var group = new PropertyGroup("General");
            group.Add("Title", ConvertCodes(person.EmployeesOrganization.Designation), PersonViewModel.PropertyType.Generic);
            group.Add("Department", ConvertCodes(person.EmployeesOrganization.Department), PersonViewModel.PropertyType.Generic);
            // Company is a fixed literal, not read from the record, so the General group always
            // has at least one entry.
            group.Add("Company", "EVRALIX", PersonViewModel.PropertyType.Generic);
            group.Add("Manager", ReportingManager, PersonViewModel.PropertyType.Generic);
            if (group.Properties.Count > 0)
            {
                PropertyGroups.Add(group);
            }

            PropertyGroup phone_list = new PropertyGroup("Phone");
            // The personal number is added only for managers; the official number is attempted for
            // everyone.
            if (App.IsManager)
                phone_list.Add("Personal", person.PhoneNumber.ToString(), PersonViewModel.PropertyType.Phone);
            phone_list.Add("Official", person.EmployeesOrganization.OfficialContactNumber.ToString(), PersonViewModel.PropertyType.Phone);
            if (phone_list.Properties.Count > 0)
            {
                PropertyGroups.Add(phone_list);
            }

            PropertyGroup online_list = new PropertyGroup("Online");
            online_list.Add("Email", person.EmployeesOrganization.OfficialMailId, PersonViewModel.PropertyType.Email);
            if (online_list.Properties.Count > 0)
            {
                PropertyGroups.Add(online_list);
            }

            PropertyGroup address_list = new PropertyGroup("Address");
            address_list.Add("GeoLocation", ConvertCodes(person.EmployeesOrganization.CurrentWorkingLocation), PersonViewModel.PropertyType.Generic);
            // The work location is always attempted, while each stored address, labelled by its
            // type code's title, is listed only for managers.
            if (App.IsManager)
            {
                foreach (var address in person.EmployeesAddress)
                {
                    address_list.Add(ConvertCodes(address.TypeCodeId), GetAddressString(address), PersonViewModel.PropertyType.Address);
                }
            }
            if (address_list.Properties.Count > 0)
            {
                PropertyGroups.Add(address_list);
            }

        }

        /// <summary>
        /// This constructor leaves Codes, BaseEmployee and PropertyGroups null.
        /// </summary>
        public PersonViewModel()
        {
        }

        private bool _isEdit;
        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                if (_isEdit == value)
                    return;

                _isEdit = value;
                OnPropertyChanged(nameof(IsEdit));
            }
        }

        private string GetAddressString(EmployeesAddress address)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(address.Name))
                sb.AppendLine(address.Name.Trim());
            if (!string.IsNullOrWhiteSpace(address.Line1))
                sb.AppendLine(address.Line1.Trim());
            if (!string.IsNullOrWhiteSpace(address.Line2))
                sb.AppendLine(address.Line2.Trim());
            if (!string.IsNullOrWhiteSpace(address.City))
                sb.AppendLine(address.City.Trim());
            // State is a code id, so it is resolved to its title first; an unmatched id gives null
            // and the line is skipped.
            if (!string.IsNullOrWhiteSpace(ConvertCodes(address.State)))
                sb.AppendLine(ConvertCodes(address.State).Trim());
            if (!string.IsNullOrWhiteSpace(address.Zip))
                sb.AppendLine(address.Zip.Trim());

            return sb.ToString();
        }
        /// <summary>
        /// Returns the Title of the first code whose CodeId matches, or null when none does, which
        /// makes Add skip that entry.
        /// </summary>
        public string ConvertCodes(Guid input)
        {
            return Codes.Where(c => c.CodeId == input).Select(s => s.Title).FirstOrDefault();
        }
        public enum PropertyType
        {
            Generic,
            Phone,
            Email,
            Url,
            Twitter,
            Address
        }

        /// <summary>
        /// Enumerating the group yields its Properties, so the group itself can be iterated as its
        /// rows.
        /// </summary>
        public class PropertyGroup : IEnumerable<Property>
        {
            public string Title { get; private set; }
            public ObservableCollection<Property> Properties { get; private set; }

            public PropertyGroup(string title)
            {
                Title = title;
                Properties = new ObservableCollection<Property>();
            }

            /// <summary>
            /// Ignores null, empty or whitespace values, which is why Property can trim without a
            /// null check.
            /// </summary>
            public void Add(string name, string value, PersonViewModel.PropertyType type)
            {
                if ((!string.IsNullOrWhiteSpace(value)))
                    Properties.Add(new Property(name, value, type));
            }

            IEnumerator<Property> IEnumerable<Property>.GetEnumerator()
            {
                return Properties.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Properties.GetEnumerator();
            }


        }

        public class Property
        {

            public string Name { get; private set; }

            public string Value { get; private set; }

            public PersonViewModel.PropertyType Type { get; private set; }

            /// <summary>
            /// Value is stored trimmed and must be non-null, which Add ensures.
            /// </summary>
            public Property(string name, string value, PersonViewModel.PropertyType type)
            {
                Name = name;
                Value = value.Trim();
                Type = type;
            }
            /// <summary>
            /// Formats as Name = Value, for example "Title = Engineer".
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} = {1}", Name, Value);
            }
        }


    }
}
