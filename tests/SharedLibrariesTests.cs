/*
 * Checks the shared libraries' rules on small local types and on the codes service. The Team,
 * Note, Term and Season types exist only so that object state and effective dates can be tried on
 * int-keyed, Guid-keyed and keyless objects. The codes test builds a schema on an in-memory SQLite
 * connection through one service instance and reads it back through a second one. The remaining
 * tests call the duration helpers, the enum helpers, the type switch, the cache manager and the
 * middleware directly, each in isolation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Extensions;
using Portal.Shared.Core.Helpers;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using Portal.Shared.Domain.Services;
using Portal.Shared.Web.Interfaces;
using Portal.Shared.Web.Managers;
using Portal.Shared.Web.Middleware;
using Portal.Shared.Web.Models;
using SharedLibraries;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The rules of the shared libraries (010-013), the codes service over the example's context.
    /// </summary>
    public class SharedLibrariesTests
    {
        public class Team : BaseEntity
        {
            /// <summary>
            /// The key is mapped to TeamId, so SetObjectState marks a Team as Added while TeamId is
            /// 0 and as Modified once it is set.
            /// </summary>
            protected override int _EntityId { get => TeamId; set => TeamId = value; }
            public int TeamId { get; set; }
            public Team Lead { get; set; }
            public Note Note { get; set; }
            /// <summary>
            /// Collections of Code (Guid-keyed) and of Team let one graph mix key types.
            /// </summary>
            public List<Code> Codes { get; set; }
            public List<Team> Members { get; set; }
        }

        /// <summary>
        /// Has no key of its own, yet it is marked Modified when reached from a known parent.
        /// </summary>
        public class Note : BaseObject
        {
        }

        public class Term : BaseTemporalEntity
        {
            protected override int _EntityId { get; set; }
        }

        public class Season : BaseTemporalEntity<Guid>
        {
            protected override Guid _EntityId { get; set; }
        }

        /// <summary>
        /// A flags enum. Only Morning has a description, and Both shares bits with Morning and
        /// Night.
        /// </summary>
        [Flags]
        public enum Shift
        {
            None = 0,
            [Description("Morning shift")] Morning = 1,
            Night = 2,
            Both = 3
        }

        [Fact]
        public void EachChildOfAKnownGraphTakesItsStateFromItsOwnKey()
        {
            var lead = new Team();
            var note = new Note();
            var newCode = new Code();
            var knownCode = new Code { CodeId = Guid.NewGuid() };
            var newMember = new Team();
            var knownMember = new Team { TeamId = 9 };
            var team = new Team
            {
                TeamId = 5, Lead = lead, Note = note,
                Codes = new List<Code> { newCode, knownCode },
                Members = new List<Team> { newMember, knownMember }
            };

            // Object state runs through the whole graph: its single references and each item of
            // its lists.
            team.SetObjectState("hr");

            Assert.Equal(new[] { ObjectState.Modified, ObjectState.Added, ObjectState.Modified, ObjectState.Added, ObjectState.Modified, ObjectState.Added, ObjectState.Modified },
                new[] { team.ObjectState, lead.ObjectState, note.ObjectState, newCode.ObjectState, knownCode.ObjectState, newMember.ObjectState, knownMember.ObjectState });
            // CreatedBy is set only on Added objects. Objects that already had a key keep null.
            Assert.Equal(new[] { null, "hr", "hr", null, "hr", null }, new[] { team.CreatedBy, lead.CreatedBy, newCode.CreatedBy, knownCode.CreatedBy, newMember.CreatedBy, knownMember.CreatedBy });
            // ModifiedBy is set on Added and Modified objects alike, including the new lead.
            Assert.Equal(new[] { "hr", "hr", "hr", "hr" }, new[] { team.ModifiedBy, lead.ModifiedBy, knownCode.ModifiedBy, knownMember.ModifiedBy });
        }

        /// <summary>
        /// A start that is missing or DateTime.MinValue clears both dates, even when an end is
        /// given. A real start with no end gets an end of 2040-12-31. A full pair is kept as given.
        /// </summary>
        [Theory]
        [InlineData(null, "2030-01-31", null, null)]
        [InlineData("0001-01-01", "2030-01-31", null, null)]
        [InlineData("2025-03-01", null, "2025-03-01", "2040-12-31")]
        [InlineData("2025-03-01", "0001-01-01", "2025-03-01", "2040-12-31")]
        [InlineData("2025-03-01", "2030-01-31", "2025-03-01", "2030-01-31")]
        public void EffectiveDatesHaveNoEndWithoutAStartAndAFarEndWithOne(string effective, string expiration, string wantEffective, string wantExpiration)
        {
            var term = new Term { Effective = Date(effective), Expiration = Date(expiration) };
            var season = new Season { Effective = Date(effective), Expiration = Date(expiration) };

            term.ManageEffectiveDates();
            // Both the int-keyed and the Guid-keyed temporal base apply the same rule.
            season.ManageEffectiveDates();

            Assert.Equal((Date(wantEffective), Date(wantExpiration)), (term.Effective, term.Expiration));
            Assert.Equal((Date(wantEffective), Date(wantExpiration)), (season.Effective, season.Expiration));
        }

        /// <summary>
        /// Only the seconds part is rounded, to two decimals. For example, 1.235 becomes 1.24 and
        /// 1.225 becomes 1.22, and 0.004 rounds to zero so the seconds field is dropped.
        /// </summary>
        [Theory]
        [InlineData("PT1.234567S", "PT1.23S")]
        [InlineData("PT1.235S", "PT1.24S")]
        [InlineData("PT1.225S", "PT1.22S")]
        [InlineData("P1DT2H0.004S", "P1DT2H")]
        public void DurationsRoundToHundredthsOfASecond(string duration, string rounded)
        {
            Assert.Equal(rounded, DurationHelper.RoundDurationString(duration));
        }

        [Fact]
        public void AFutureDateRunsFromNowAndTodayRunsToHalfPastEleven()
        {
            var tomorrowNoon = DateTime.Today.AddDays(1).AddHours(12);

            // XmlConvert parses the returned ISO 8601 duration back into a TimeSpan.
            var tomorrow = XmlConvert.ToTimeSpan(DurationHelper.ConvertFutureDateToDuration(tomorrowNoon));
            var today = XmlConvert.ToTimeSpan(DurationHelper.ConvertFutureDateToDuration(DateTime.Today));

            // A date that has already passed gives an empty string.
            Assert.Equal("", DurationHelper.ConvertFutureDateToDuration(DateTime.Today.AddDays(-1)));
            // One second of slack covers the time between the call and the assertion.
            Assert.InRange((tomorrowNoon - DateTime.Now - tomorrow).TotalSeconds, -1, 1);
            // A target of today counts up to 23:30 today.
            Assert.InRange((DateTime.Today.AddHours(23.5) - DateTime.Now - today).TotalSeconds, -1, 1);
        }

        [Fact]
        public void EnumsGiveTheirNumberDescriptionAndSharedBits()
        {
            // GetEntityTypeId gives the enum member's number.
            Assert.Equal(3, CodeType.AttributeType.GetEntityTypeId());
            // A member without a Description attribute falls back to its name.
            Assert.Equal(("Morning shift", "Night"), (Shift.Morning.GetDescription(), Shift.Night.GetDescription()));
            // IsSet is true when the two values share any bit, in either direction. None shares no
            // bit, not even with itself.
            Assert.Equal((true, true, false, false), (Shift.Both.IsSet(Shift.Night), Shift.Night.IsSet(Shift.Both), Shift.Morning.IsSet(Shift.Night), Shift.None.IsSet(Shift.None)));
        }

        [Fact]
        public void ATypeSwitchMatchesTheExactTypeAndPropertiesAreSetOnlyWhenWritable()
        {
            string seen = null;
            // Cases are registered against types and chained. For a Code only the Code case runs,
            // and the BaseEntity case is not used.
            var typeSwitch = new TypeSwitch().Case<Code>(c => seen = "code " + c.Title).Case<BaseEntity>(e => seen = "entity");
            var code = new Code();
            var response = new BatchCommandResponse(2);

            typeSwitch.Switch(new Code { Title = "Red" });
            TypeHelpers.TrySetProperty(code, "Title", "Blue");
            // An unknown property name is passed over without an exception.
            TypeHelpers.TrySetProperty(code, "Colour", "Blue");
            // ExceptionDetails is not set by TrySetProperty, as the null in the final assertion
            // shows.
            TypeHelpers.TrySetProperty(response, "ExceptionDetails", new List<string> { "x" });

            Assert.Equal("code Red", seen);
            // A Team is a BaseEntity but has no case of its own, so the lookup on its exact type
            // fails with KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => typeSwitch.Switch(new Team()));
            Assert.Equal(("Blue", null), (code.Title, response.ExceptionDetails));
        }

        [Fact]
        public void CodesAreFoundByCategoryTypeAndTitle()
        {
            // An in-memory SQLite database lives only as long as its open connection, so the
            // connection stays open for the whole test and both services share it.
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var codes = new List<Code>
            {
                new Code { Type = CodeType.List, Category = "Colors", Title = "Red", Order = 2, Active = true },
                new Code { Type = CodeType.List, Category = "Colors", Title = "Green", Order = 2, Active = true },
                new Code { Type = CodeType.List, Category = "Colors", Title = "Blue", Order = 1, Active = true },
                new Code { Type = CodeType.List, Category = "Colors", Title = "Grey", Order = 0, Active = false },
                new Code { Type = CodeType.EntityType, Category = "Sizes", Title = "Small", Order = 1, Active = true }
            };
            // Each code is marked Added with its creator before it is stored.
            codes.ForEach(c => c.SetObjectState<Code, Guid>("admin"));
            // The codes are written through one service and read through another, so the reads go
            // through a new context.
            Assert.True(Codes(connection, true).AddCodes(codes).Success);
            var service = Codes(connection);

            // The category is trimmed and matched without regard to case. Only active codes are
            // returned, ordered by Order and then Title, which puts Blue (1) before Green and Red
            // (2).
            Assert.Equal("Blue Green Red", Titles(service.GetByCategory("  COLORS ")));
            // Passing false includes the inactive Grey (order 0).
            Assert.Equal("Grey Blue Green Red", Titles(service.GetByCategory("colors", false)));
            // Categories given as a list must match in case, so "colors" finds nothing and only
            // Small is returned.
            Assert.Equal("Small", Titles(service.GetByCategories(new List<string> { "Sizes", "colors" })));
            var both = service.GetByCategories(new List<string> { "Sizes", "Colors" });
            Assert.Equal(("Blue", "Small", 4), (both[0].Title, both[3].Title, both.Count));
            // Category counts include inactive codes, so Colors counts 4.
            Assert.Equal("Colors:4 Sizes:1", string.Join(" ", service.GetAllCategories().Select(s => s.Name + ":" + s.Count)));
            Assert.Equal(new[] { "Sizes" }, service.GetCategoriesByType(CodeType.EntityType));
            // GetAll returns the 4 active codes by default and all 5 when passed false.
            Assert.Equal((4, 5), (service.GetAll().Count, service.GetAll(false).Count));
            // Category and title are both trimmed and matched without regard to case.
            Assert.Equal(codes[1].CodeId, service.GetByCategoryAndTitle(" colors", "GREEN ").CodeId);
            Assert.Equal("Small", service.GetById(codes[4].CodeId).Title);
        }

        [Fact]
        public async Task TheCacheLoadsAKeyOnceUntilItIsRemoved()
        {
            var cache = new CacheManager(new MemoryCache(new MemoryCacheOptions()));
            var loads = 0;
            // Each call to Load raises the counter, so the list's text shows how many loads have
            // run.
            List<string> Load() => new List<string> { "load " + ++loads };

            Assert.Null(cache.Get<List<string>>("codes"));
            var first = cache.GetOrSet("codes", Load, TimeSpan.FromMinutes(1));
            // The second call returns the cached instance without running Load.
            Assert.Same(first, cache.GetOrSet("codes", Load, TimeSpan.FromMinutes(1)));
            // The async variant reads the same entry as the synchronous one.
            Assert.Same(first, await cache.GetOrSetAsync("codes", () => Task.FromResult(Load()), TimeSpan.FromMinutes(1)));
            Assert.Same(first, cache.Get<List<string>>("codes"));
            cache.Remove("codes");

            // After Remove, the next call loads again, and the counter reaches 2.
            Assert.Equal("load 2", (await cache.GetOrSetAsync("codes", () => Task.FromResult(Load()), TimeSpan.FromMinutes(1)))[0]);
            Assert.Equal("load 2", cache.GetOrSet("codes", Load, TimeSpan.FromMinutes(1))[0]);
        }

        [Fact]
        public async Task TheMiddlewareTimesTheRequestAndPutsTheBuildAndTheUserInItsItems()
        {
            var settings = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:DefaultConnection"] = "Server=tcp:DB1,1433;Initial Catalog=Portal;User Id=svc;Password=x"
            }).Build();
            // The user header is read by ExampleUserInfo, which is registered as the IUserInfo
            // service for the session middleware.
            var app = new ApplicationBuilder(new ServiceCollection().AddSingleton<IUserInfo, ExampleUserInfo>().BuildServiceProvider());
            // The stopwatch is added first, so its timing covers all the later middleware and the
            // terminal delegate.
            app.AddStopwatch();
            app.AddBuildInfo(typeof(CodesService).Assembly);
            app.AddPortalSettingsMiddleware(settings);
            var timing = false;
            // The terminal delegate records whether the stopwatch is still running while the
            // request is handled.
            app.Run(c => { timing = ((Stopwatch)c.Items["Stopwatch"]).IsRunning; return Task.CompletedTask; });
            var context = new DefaultHttpContext();
            context.Request.Path = "/codes";
            // The header gives user id, name, location and reporting manager, separated by
            // semicolons, in that order.
            context.Request.Headers["X-Example-User"] = "7;Meera Nair;Pune;2";

            await app.Build()(context);

            var build = (BuildInfo)context.Items["BuildInfo"];
            var session = (SessionContext)context.Items["SessionContext"];
            // The stopwatch runs during the request and is stopped once the pipeline returns.
            Assert.Equal((true, false), (timing, ((Stopwatch)context.Items["Stopwatch"]).IsRunning));
            // The version is the version of the assembly passed in. Server, database and user are
            // taken from the connection string, lower-cased, with the "tcp:" prefix and the port
            // removed from the server.
            Assert.Equal(("1.0.0.0", "db1", "portal", "svc"), (build.ApplicationVersion, build.DatabaseServer, build.DatabaseName, build.DatabaseUser));
            // The request path is also stored in the session's UserData under "Path".
            Assert.Equal((7, "Meera Nair", "Pune", 2, (object)"/codes"), (session.UserId, session.UserName, session.Location, session.ReportingManager, session.UserData["Path"]));
        }

        /// <summary>
        /// A null input gives null. Any other input goes through DateTime.Parse with the current
        /// culture, which reads these ISO dates.
        /// </summary>
        private static DateTime? Date(string text) => text == null ? null : DateTime.Parse(text);

        private static string Titles(IEnumerable<Code> codes) => string.Join(" ", codes.Select(c => c.Title));

        /// <summary>
        /// The codes service over a fresh example context on the connection (created first when asked).
        /// </summary>
        private static CodesService Codes(SqliteConnection connection, bool create = false)
        {
            // Each call makes a new context over the same connection, so a later call sees the
            // rows an earlier one added.
            var context = new ExampleContext(connection);
            if (create)
                context.Database.EnsureCreated();
            var unitOfWork = new ExampleUnitOfWork(context);
            // An empty configuration is enough for the settings manager here.
            var settings = new AppSettingsManager(new ConfigurationBuilder().Build());
            return new CodesService(new ServiceDependencies(unitOfWork, settings), new CodeRepository(unitOfWork));
        }
    }
}
