/*
 * Builds the text of a one-event iCalendar message for a conference booking. The constructor
 * stores every field once. ToString then emits either a CANCEL or a PUBLISH calendar. Both are
 * keyed by a UID that ToGuid derives from the conference id, so a cancellation names the same
 * event as the first invite.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Portal.Gateways.Users.Core.Models
{
    public class ICSCalendar
    {
        private string _subject, _location, _schdescription;
        private DateTime _startDate, _endDate;
        private int _conferenceId;
        private bool _isCancelled;

        public ICSCalendar(string subject, DateTime startDate, DateTime endDate,int conferenceId,bool isCancelled,string schdescription,string location)
        {
            _subject = subject;
            _startDate = startDate;
            _endDate = endDate;
            _conferenceId = conferenceId;
            _isCancelled = isCancelled;
            _schdescription = schdescription;
            _location = location;
        }
        /// <summary>
        /// Copies the int's four bytes, in the machine's byte order, into the first four of sixteen
        /// and leaves the rest zero, so each id maps to one fixed Guid. Example: on a little-endian
        /// machine, id 1 gives 00000001-0000-0000-0000-000000000000.
        /// </summary>
        public static Guid ToGuid( int _conferenceId)
        {
            var bytes = new byte[16];
            BitConverter.GetBytes(_conferenceId).CopyTo(bytes, 0);

            Guid guid = new Guid(bytes);
            return guid;

        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            // The cancel branch keeps the same UID and times but has no reminder alarm.
            if (_isCancelled)
            {
                str.AppendLine("BEGIN:VCALENDAR");
                str.AppendLine("VERSION:2.0");
                str.AppendLine("METHOD:CANCEL");
                str.AppendLine("BEGIN:VEVENT");
                // Times are converted to UTC and written as date, a literal T, time and a literal
                // Z; ToUniversalTime treats an unspecified-kind DateTime as local.
                str.AppendLine("DTSTART:" + this._startDate.ToUniversalTime().ToString("yyyyMMdd\\THHmmss\\Z"));
                str.AppendLine("DTEND:" + this._endDate.ToUniversalTime().ToString("yyyyMMdd\\THHmmss\\Z"));
                str.AppendLine("SUMMARY:" + this._subject);
                str.AppendLine("LOCATION:" + this._location);
                str.AppendLine("DESCRIPTION:" + this._schdescription);
                str.AppendLine("UID:"+ToGuid(_conferenceId));
                str.AppendLine("END:VEVENT");
                str.AppendLine("END:VCALENDAR");
            }
            else
            {
                str.AppendLine("BEGIN:VCALENDAR");
                str.AppendLine("VERSION:2.0");
                // The property order differs from the cancel branch, which iCalendar allows
                // because order inside VEVENT is free.
                str.AppendLine("METHOD:PUBLISH");
                str.AppendLine("BEGIN:VEVENT");
                str.AppendLine("DESCRIPTION:" + this._schdescription);
                str.AppendLine("DTEND:" + this._endDate.ToUniversalTime().ToString("yyyyMMdd\\THHmmss\\Z"));
                str.AppendLine("DTSTART:" + this._startDate.ToUniversalTime().ToString("yyyyMMdd\\THHmmss\\Z"));
                str.AppendLine("LOCATION:" + this._location);
                str.AppendLine("SUMMARY:" + this._subject);
                str.AppendLine("UID:" + ToGuid(_conferenceId));
                str.AppendLine("BEGIN:VALARM");
                str.AppendLine("ACTION:DISPLAY");
                // A negative offset from DTSTART, so the reminder shows fifteen minutes before the
                // start.
                str.AppendLine("TRIGGER:-PT15M");
                str.AppendLine("DESCRIPTION:Reminder");
                str.AppendLine("END:VALARM");
                str.AppendLine("END:VEVENT");
                str.AppendLine("END:VCALENDAR");
            }
            
            
            return str.ToString();
        }
        
    }
}
