/*
 * Tests the TimeEntry API against a seeded data file, covering adding, listing, updating,
 * deleting, rounding hours to the configured increment, and refusing bad input. Each test first
 * seeds two employees, two projects, one activity and the time increment setting through
 * ConnectWithLookups. It then adds entries built by NewEntry and re-reads them with Read. Refusals
 * are checked by the numeric code that Code returns for the failing call.
 */
using System;
using BillQuickSDK2012;
using Xunit;

namespace BillQuickSDK2012.Tests
{
    public class TimeEntryTests : DataFileTest
    {
        private void ConnectWithLookups(string increment)
        {
            Connect();
            // The project and activity IDs keep their trailing colon, so entries must use them
            // exactly. The increment string becomes the FRMTIMECARD_TIMEINCR value; "0" is used
            // where hours should be stored as given.
            Exec("INSERT INTO Employee (EmployeeID, IsSub, EmpBillRate, EmpCostRate, OverheadFactor) VALUES ('ANN', 0, 100, 40, 1.5), ('BOB', 0, 80, 30, 1);" +
                 "INSERT INTO Project (ProjectID, ProjectName) VALUES ('P1:', 'Bridge'), ('P2:', 'Tunnel'); INSERT INTO Activity (ActivityID, ActivityDescription) VALUES ('DES:', 'Design');" +
                 "INSERT INTO BQSTable (ParamName, ParamValue) VALUES ('FRMTIMECARD_TIMEINCR', '" + increment + "')");
        }

        private static TimeEntryDataTable NewEntry(string employee, string project, DateTime date, double hours)
        {
            TimeEntryDataTable entry = new TimeEntryDataTable();
            entry.EmployeeID = employee;
            entry.ProjectID = project;
            entry.ProjectName = "Bridge";
            entry.ActivityID = "DES:";
            entry.TEDescription = "Drawings";
            entry.TEDate = date;
            // A zero argument leaves Hours unset, so the entry either gets its hours from
            // StartTime and StopTime or, with neither, is refused as in the mistakes test.
            if (hours > 0) entry.Hours = hours;
            return entry;
        }

        private TimeEntryDataTable Read(Guid teid)
        {
            // Array.Find returns null when no entry has this TEID, which the delete check relies
            // on.
            return Array.Find(new TimeEntry().GetTimeEntry(0), e => e.TEID == teid);
        }

        [Fact]
        public void TimeEntryIsAddedListedUpdatedAndDeleted()
        {
            ConnectWithLookups("0");
            TimeEntry entries = new TimeEntry();
            TimeEntryDataTable first = NewEntry("ANN", "P1:", new DateTime(2024, 5, 6), 2);
            Assert.Equal(1, entries.AddTimeEntry(first));
            Assert.NotEqual(Guid.Empty, first.TEID);
            entries.AddTimeEntry(NewEntry("ANN", "P2:", new DateTime(2024, 5, 20), 3));
            entries.AddTimeEntry(NewEntry("BOB", "P1:", new DateTime(2024, 6, 3), 1));

            TimeEntryDataTable added = Read(first.TEID);
            Assert.Equal("Bridge", added.ProjectName);
            // The bill rate 100 comes from ANN's employee row, and the cost rate 60 is ANN's cost
            // rate 40 times the overhead factor 1.5.
            Assert.Equal(100, added.TEBillRate);
            Assert.Equal(60, added.TECostRate);
            Assert.Equal(2, added.TEHours);
            // ANN's two entries fit on one page.
            Assert.Equal(1, entries.GetTotalPages("EmployeeID = 'ANN'"));
            // Both ANN's and BOB's entries are on P1:, giving two.
            Assert.Equal(2, entries.GetTimeEntry(TimeEntry.Type.Project, "P1:", "", 0).Length);
            // The extra filter narrows ANN's entries to the 3-hour P2: entry.
            Assert.Equal("P2:", Assert.Single(entries.GetTimeEntry(TimeEntry.Type.Employee, "ANN", "TEHours > 2", 0)).ProjectID);
            Assert.Single(entries.GetTimeEntry(TimeEntry.Type.None, "", "EmployeeID = 'BOB'", 0));
            // The May 6 and May 20 entries fall in the range; BOB's June 3 entry does not.
            Assert.Equal(2, entries.GetTimeEntry(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), 0).Length);

            added.TEDescription = "Revised drawings";
            added.TEHours = 2.5;
            // LastUpdated is passed back as a concurrency stamp; the mistakes test shows a stamp 5
            // seconds off is refused.
            Assert.Equal(1, entries.UpdateTimeEntry(added, added.LastUpdated.Value));
            added = Read(first.TEID);
            Assert.Equal("Revised drawings", added.TEDescription);
            Assert.Equal(2.5, added.TEHours);

            Assert.Equal(1, entries.DeleteTimeEntry(first.TEID));
            Assert.Null(Read(first.TEID));
        }

        [Fact]
        public void HoursAreRoundedUpToTheTimeIncrement()
        {
            ConnectWithLookups("0.25");
            TimeEntry entries = new TimeEntry();
            TimeEntryDataTable over = NewEntry("ANN", "P1:", DateTime.Today, 1.6);
            entries.AddTimeEntry(over);
            // With a 0.25 increment, 1.6 is rounded up to the next quarter, 1.75, not to the
            // nearer 1.5.
            Assert.Equal(1.75, Read(over.TEID).TEHours);
            TimeEntryDataTable under = NewEntry("ANN", "P1:", DateTime.Today, 1.4);
            entries.AddTimeEntry(under);
            Assert.Equal(1.5, Read(under.TEID).Hours);
            TimeEntryDataTable timed = NewEntry("ANN", "P1:", DateTime.Today, 0);
            timed.StartTime = "9:00 AM";
            timed.StopTime = "10:20 AM";
            entries.AddTimeEntry(timed);
            // 9:00 to 10:20 is about 1.33 hours, which rounds up to 1.5.
            Assert.Equal(1.5, Read(timed.TEID).TEHours);

            // The same TimeEntry instance uses the new 0.5 increment on its next add, so 1.3
            // becomes 1.5.
            Exec("UPDATE BQSTable SET ParamValue = '0.5'");
            TimeEntryDataTable half = NewEntry("ANN", "P1:", DateTime.Today, 1.3);
            entries.AddTimeEntry(half);
            Assert.Equal(1.5, Read(half.TEID).TEHours);
            Exec("UPDATE BQSTable SET ParamValue = '0.1'");
            half = Read(half.TEID);
            half.TEHours = 2.3;
            entries.UpdateTimeEntry(half, half.LastUpdated.Value);
            // 2.3 is already a multiple of the 0.1 increment and is stored unchanged.
            Assert.Equal(2.3, Read(half.TEID).TEHours);
        }

        [Fact]
        public void StartOrStopTimeIsCheckedAgainstTheOther()
        {
            ConnectWithLookups("0");
            TimeEntry entries = new TimeEntry();
            TimeEntryDataTable timed = NewEntry("ANN", "P1:", DateTime.Today, 1);
            timed.StartTime = "9:00 AM";
            timed.StopTime = "10:00 AM";
            entries.AddTimeEntry(timed);

            TimeEntryDataTable later = Read(timed.TEID);
            later.StartTime = "9:30 AM";
            Assert.Equal(1, entries.UpdateTimeEntry(later, later.LastUpdated.Value));
            later = Read(timed.TEID);
            // Stored start times come back with a two-digit hour.
            Assert.Equal("09:30 AM", later.StartTime);
            later.StartTime = "11:00 AM";
            // A start of 11:00 after the 10:00 stop is refused.
            Assert.Equal(1011, Code(() => entries.UpdateTimeEntry(later, later.LastUpdated.Value)));
            // Re-reading discards the refused 11:00 start, so the stop time below is checked
            // against 9:30.
            later = Read(timed.TEID);
            later.StopTime = "9:00 AM";
            Assert.Equal(1011, Code(() => entries.UpdateTimeEntry(later, later.LastUpdated.Value)));

            // A start time with no stop time is not checked against one.
            TimeEntryDataTable startOnly = NewEntry("ANN", "P1:", DateTime.Today, 2);
            startOnly.StartTime = "8:00 AM";
            Assert.Equal(1, entries.AddTimeEntry(startOnly));
            // This update carries only the ID, employee and new start time.
            TimeEntryDataTable moved = new TimeEntryDataTable();
            moved.TEID = startOnly.TEID;
            moved.EmployeeID = "ANN";
            moved.StartTime = "8:30 AM";
            Assert.Equal(1, entries.UpdateTimeEntry(moved, Read(startOnly.TEID).LastUpdated.Value));
            Assert.Equal("08:30 AM", Read(startOnly.TEID).StartTime);
        }

        [Fact]
        public void TimeEntryDateRangeWorksOnSqlServer()
        {
            ConnectWithLookups("0");
            // A second connection with server arguments is made after the lookups are seeded, and
            // the range query and update below go through it.
            new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH").Connect(DbPath, "localhost", "sa", "secret");
            TimeEntry entries = new TimeEntry();
            TimeEntryDataTable june = NewEntry("ANN", "P1:", new DateTime(2024, 6, 14), 2);
            entries.AddTimeEntry(june);
            entries.AddTimeEntry(NewEntry("ANN", "P1:", new DateTime(2024, 7, 1), 2));
            // Only the June 14 entry lies in June; the July 1 entry is excluded.
            Assert.Equal(june.TEID, Assert.Single(entries.GetTimeEntry(new DateTime(2024, 6, 1), new DateTime(2024, 6, 30), 0)).TEID);
            TimeEntryDataTable read = Read(june.TEID);
            read.TEMemo = "On site";
            Assert.Equal(1, entries.UpdateTimeEntry(read, read.LastUpdated.Value));
        }

        [Fact]
        public void TimeEntryMistakesAreRefused()
        {
            ConnectWithLookups("0");
            TimeEntry entries = new TimeEntry();
            TimeEntryDataTable entry = NewEntry("ANN", "P1:", DateTime.Today, 1);
            entry.TEDescription = "";
            Assert.Equal(1011, Code(() => entries.AddTimeEntry(entry)));
            // Unknown project and employee IDs are refused as soon as the property is set, before
            // any add.
            Assert.Equal(1011, Code(() => new TimeEntryDataTable().ProjectID = "NOPE:"));
            Assert.Equal(1012, Code(() => new TimeEntryDataTable().EmployeeID = "NOBODY"));
            entry = NewEntry("ANN", "P1:", DateTime.Today, 1);
            entry.ActivityID = "NOPE:";
            Assert.Equal(1011, Code(() => entries.AddTimeEntry(entry)));
            entry = NewEntry("ANN", "P1:", DateTime.Today, 0);
            entry.StartTime = "10:00 AM";
            entry.StopTime = "9:00 AM";
            Assert.Equal(1011, Code(() => entries.AddTimeEntry(entry)));
            // An impossible time is refused by the StartTime setter itself.
            Assert.Equal(1000, Code(() => entry.StartTime = "25:00"));
            // An entry with neither hours nor start and stop times is refused.
            Assert.Equal(1011, Code(() => entries.AddTimeEntry(NewEntry("ANN", "P1:", DateTime.Today, 0))));

            entry = NewEntry("ANN", "P1:", DateTime.Today, 1);
            entries.AddTimeEntry(entry);
            TimeEntryDataTable read = Read(entry.TEID);
            read.TEMemo = "x";
            Assert.Equal(1015, Code(() => entries.UpdateTimeEntry(read, read.LastUpdated.Value.AddSeconds(5))));
            // These updates touch every TimeEntry row, including the entry just added.
            Exec("UPDATE TimeEntry SET TEBillStatus = 'P'");
            // With the stamp now matching, the update is refused because of the changed bill
            // status.
            Assert.Equal(1011, Code(() => entries.UpdateTimeEntry(read, read.LastUpdated.Value)));
            Exec("UPDATE TimeEntry SET VendorBillID = '" + Guid.NewGuid() + "'");
            // Once a VendorBillID is set, the entry can no longer be deleted.
            Assert.Equal(1013, Code(() => entries.DeleteTimeEntry(entry.TEID)));
        }
    }
}
