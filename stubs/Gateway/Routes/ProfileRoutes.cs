// The stand-in of the users gateway server (the real one is not in this code base): the
// Employees controller's profile changes, the profile photo and the change mails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Responses;

namespace Gateway.Routes
{
    /// <summary>
    /// Employees/Add*, Save*, Delete*: one employee's addresses, contacts, education, experience,
    /// identity documents, passports and their visas; SaveEmployees, UploadFiles, EmailUpdates
    /// and EmailDelete; and media/{mediaId}, the stored pictures.
    /// </summary>
    public static class ProfileRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            Rows(routes, store, "Address", "Addresses", "DeleteAddress", e => new[] { e.EmployeesAddress }, r => r.AddressId, (r, id) => r.AddressId = id, r => r.EmployeeId);
            Rows(routes, store, "Contacts", "Contacts", "DeleteContact", e => new[] { e.EmployeesContact }, r => r.ContactId, (r, id) => r.ContactId = id, r => r.EmployeeId);
            Rows(routes, store, "Education", "Education", "DeleteEducation", e => new[] { e.EmployeesEducation }, r => r.EducationId, (r, id) => r.EducationId = id, r => r.EmployeeId);
            Rows(routes, store, "Experiences", "Experiences", "DeleteExperience", e => new[] { e.EmployeesExperience }, r => r.ExperienceId, (r, id) => r.ExperienceId = id, r => r.EmployeeId);
            Rows(routes, store, "Attributes", "Attributes", "DeleteAttribute", e => new[] { e.EmployeesAttributes }, r => r.AttributeId, (r, id) => r.AttributeId = id, r => r.EmployeeId);
            // A passport keeps its stored visas; a new one starts without.
            Rows(routes, store, "Passport", "Passport", "DeletePassport", e => new[] { e.EmployeesPassport }, r => r.PassportId, (r, id) => r.PassportId = id, r => r.EmployeeId,
                (old, row) => row.EmployeesVisa = old?.EmployeesVisa ?? new List<EmployeesVisa>());
            // Visas live under their passport (PassportId), which an edit may change.
            Rows(routes, store, "Visa", "Visa", "DeleteVisa", e => e.EmployeesPassport.Select(p => p.EmployeesVisa),
                r => r.VisaId, (r, id) => r.VisaId = id, r => r.EmployeeId, home: r => store.Employee(r.EmployeeId)?.EmployeesPassport.FirstOrDefault(p => p.PassportId == r.PassportId)?.EmployeesVisa);

            // ⟨BaseEmployee⟩: the personal fields only; organization and child rows stay as stored.
            routes.MapPut("Employees/SaveEmployees", async (HttpRequest request) =>
            {
                var body = await request.Body<BaseEmployee>();
                return store.Reply(() =>
                {
                    var employee = store.Employee(body?.EmployeeId ?? 0);
                    if (employee == null)
                        return new SingleCommandResponse(false, 0);
                    employee.FirstName = body.FirstName;
                    employee.MiddleName = body.MiddleName;
                    employee.LastName = body.LastName;
                    employee.Gender = body.Gender;
                    employee.MaritalStatus = body.MaritalStatus;
                    employee.DateOfBirth = body.DateOfBirth;
                    employee.BloodGroup = body.BloodGroup;
                    employee.PhoneNumber = body.PhoneNumber;
                    employee.PersonalEmail = body.PersonalEmail;
                    employee.Nationality = body.Nationality;
                    employee.Modified = body.Modified;
                    employee.ModifiedBy = body.ModifiedBy;
                    return new SingleCommandResponse(true, employee.EmployeeId);
                });
            });

            // ?id, multipart file "Image": the employee's profile picture (its ProfileImage media
            // row, made when missing) holds the bytes and their content type as a data URL in
            // Data; its Url, that of the row's media route at this server's address, stays.
            routes.MapPost("Employees/UploadFiles", async (HttpRequest request) =>
            {
                var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["Image"] : null;
                var bytes = new MemoryStream();
                if (file != null)
                    await file.CopyToAsync(bytes);
                var id = request.Int("id");
                return store.Reply(() =>
                {
                    var employee = store.Employee(id);
                    if (employee == null || bytes.Length == 0)
                        return new SingleCommandResponse(false, 0);
                    var type = store.CodeId("ProfileImage", "Profile Picture");
                    var media = employee.EmployeesMedia.FirstOrDefault(m => m.TypeCodeId == type);
                    if (media == null)
                    {
                        var mediaId = Store.NextId(store.Employees.SelectMany(e => e.EmployeesMedia), m => m.MediaId);
                        media = new EmployeesMedia { MediaId = mediaId, EmployeeId = id,
                            TypeCodeId = type, Url = "media/" + mediaId, Key = "profile.jpg", Order = 1, Active = true };
                        employee.EmployeesMedia.Add(media);
                        store.Locate(request);
                    }
                    media.DisplayText = file.FileName;
                    media.Data = "data:" + file.ContentType + ";base64," + Convert.ToBase64String(bytes.ToArray());
                    media.Modified = DateTime.Now;
                    return new SingleCommandResponse(true, media.MediaId);
                });
            });

            // media/{mediaId}: the stored bytes of a media row, with their content type.
            routes.MapGet("media/{mediaId:int}", (int mediaId) =>
            {
                lock (store.Lock)
                {
                    var data = store.Employees.SelectMany(e => e.EmployeesMedia).FirstOrDefault(m => m.MediaId == mediaId)?.Data?.Split(':', ';', ',');
                    return data == null ? Results.NotFound() : Results.File(Convert.FromBase64String(data[3]), data[1]);
                }
            });

            // ?employeeId&view&isEdited ⟨List<ChangeLog>⟩ and ?employeeId&view ⟨List<ChangeLog>⟩:
            // recorded, not sent.
            routes.MapPost("Employees/EmailUpdates", async (HttpRequest request) =>
            {
                var body = await request.Body();
                return store.Reply(() => { store.RecordMail(request, body); return true; });
            });
            routes.MapDelete("Employees/EmailDelete", async (HttpRequest request) =>
            {
                var body = await request.Body();
                return store.Reply(() => { store.RecordMail(request, body); return true; });
            });
        }

        /// <summary>
        /// POST Employees/Add{add}, PUT Employees/Save{save} and DELETE Employees/{delete}/{id}
        /// over one kind of child row. A row's ids are unique over all employees; it belongs to
        /// the list home gives (by default that of the employee it names). Save replaces the
        /// stored row of its id in place (keep carries stored parts over); unknown ids, employees
        /// or homes fail.
        /// </summary>
        private static void Rows<T>(IEndpointRouteBuilder routes, Store store, string add, string save, string delete,
            Func<BaseEmployee, IEnumerable<List<T>>> lists, Func<T, int> id, Action<T, int> setId, Func<T, int> employeeId,
            Action<T, T> keep = null, Func<T, List<T>> home = null)
        {
            home = home ?? (r => lists(store.Employee(employeeId(r)) ?? new BaseEmployee()).FirstOrDefault());
            Func<int, List<T>> holder = rowId => store.Employees.SelectMany(lists).FirstOrDefault(l => l.Any(r => id(r) == rowId));

            routes.MapPost("Employees/Add" + add, async (HttpRequest request) =>
            {
                var row = await request.Body<T>();
                return store.Reply(() =>
                {
                    var target = row == null ? null : home(row);
                    if (target == null)
                        return new SingleCommandResponse(false, 0);
                    setId(row, Store.NextId(store.Employees.SelectMany(lists).SelectMany(l => l), id));
                    keep?.Invoke(default(T), row);
                    target.Add(row);
                    return new SingleCommandResponse(true, id(row));
                });
            });

            routes.MapPut("Employees/Save" + save, async (HttpRequest request) =>
            {
                var row = await request.Body<T>();
                return store.Reply(() =>
                {
                    var list = row == null ? null : holder(id(row));
                    var target = list == null ? null : home(row);
                    if (target == null)
                        return new SingleCommandResponse(false, 0);
                    var index = list.FindIndex(r => id(r) == id(row));
                    keep?.Invoke(list[index], row);
                    list.RemoveAt(index);
                    target.Insert(target == list ? index : target.Count, row);
                    return new SingleCommandResponse(true, id(row));
                });
            });

            routes.MapDelete("Employees/" + delete + "/{rowId:int}", (int rowId) => store.Reply(() =>
            {
                var list = holder(rowId);
                return new SingleCommandResponse(list != null && list.RemoveAll(r => id(r) == rowId) > 0, rowId);
            }));
        }
    }
}
