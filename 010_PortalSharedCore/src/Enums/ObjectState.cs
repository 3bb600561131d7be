/*
 * Change-tracking states; SetObjectState recomputes only Unchanged, and metadata is filled only
 * for Added or Modified.
 */
namespace Portal.Shared.Core.Enums
{
    public enum ObjectState
    {
        Unchanged,
        Added,
        Modified,
        Deleted
    }
}
