/*
 * Approval states; the members carry implicit values counting up from zero.
 */
namespace Portal.Shared.Core.Enums
{
    public enum ApprovalStatus
    {
        Pending,
        Denied,
        Revise,
        Complete
    }
}
