/*
 * Marks an item as having no variation role, a parent, or a child.
 */
namespace Portal.Microservices.Employees.Core.Enums
{
    public enum VariationRole
    {
        None,
        Parent,
        Child
    }

}
