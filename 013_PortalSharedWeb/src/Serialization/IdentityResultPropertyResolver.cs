/*
 * A Json.NET contract resolver that marks IdentityResult's Succeeded and Errors properties
 * writable, so deserialization can set them even though IdentityResult offers no public setters
 * for them. All other members keep the default handling.
 */
using System.Reflection;
using Microsoft.AspNetCore.Identity;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Portal.Shared.Web.Serialization
{
    public class IdentityResultPropertyResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var prop = base.CreateProperty(member, memberSerialization);

            if (member.DeclaringType == typeof(IdentityResult) && prop.PropertyName == "Succeeded")
            {
                prop.Writable = true;
            }

            if (member.DeclaringType == typeof(IdentityResult) && prop.PropertyName == "Errors")
            {
                prop.Writable = true;
            }

            return prop;
        }
    }

}
