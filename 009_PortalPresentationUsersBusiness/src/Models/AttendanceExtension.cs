using Portal.Microservices.Register.Core.Models;

namespace Portal.Presentation.Users.Business.Models
{
    /// <summary>
    /// One attendance record of an employee, as Register/GetAttendanceById returns it.
    /// </summary>
    public class AttendanceExtension : Attendance
    {
    }
}
