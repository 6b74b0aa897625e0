/*
 * Tests projects against a file seeded with client ACME and employee ANN. A project's ID is its
 * code, a colon and its phase, so BRG with no phase is BRG: and phase 01 is BRG:01. A phase names
 * its parent and is flagged with ProjectIsPhase. Projects are listed by status, contract type or
 * ID range and updated with the stored LastUpdated stamp. They are renamed by changing code and
 * phase, and deleted only when nothing depends on them.
 */
using System;
using BillQuickSDK2012;
using Xunit;

namespace BillQuickSDK2012.Tests
{
    public class ProjectTests : DataFileTest
    {
        /// <summary>
        /// Inserts the lookups with SQL after Connect and returns the connection. ANN gets IsSub 0
        /// so that ANN counts as an employee.
        /// </summary>
        private BQConnect ConnectWithLookups()
        {
            BQConnect connect = Connect();
            Exec("INSERT INTO Client (ClientID, Status) VALUES ('ACME', 'Active'); INSERT INTO Employee (EmployeeID, IsSub) VALUES ('ANN', 0)");
            return connect;
        }

        /// <summary>
        /// Every project belongs to ACME and ANN and is active, with a contract amount of 1000, a
        /// recurring amount of 100 and a fixedfee of 50. The name is the code followed by works.
        /// </summary>
        private static ProjectDataTable NewProject(string code, string phase, ProjectDataTable.ProjectContractType type)
        {
            ProjectDataTable project = new ProjectDataTable();
            project.ProjectCode = code;
            project.ProjectPhase = phase;
            project.ProjectName = code + " works";
            project.ClientID = "ACME";
            project.EmployeeID = "ANN";
            project.ProjectStatus = ProjectDataTable.Status.Active;
            project.ProjectConType = type;
            project.ProjectConAmt = 1000;
            project.RecurringBillAmt = 100;
            project.fixedfee = 50;
            return project;
        }

        [Fact]
        public void ProjectIsAddedListedUpdatedRenamedAndDeleted()
        {
            ConnectWithLookups();
            Project projects = new Project();
            Assert.Equal(1, projects.AddProject(NewProject("BRG", "", ProjectDataTable.ProjectContractType.Hourly)));
            ProjectDataTable phase = NewProject("BRG", "01", ProjectDataTable.ProjectContractType.Fixed);
            // The phase names BRG: as its parent, which later blocks deleting BRG: while the phase
            // exists.
            phase.ParentProjectID = "BRG:";
            projects.AddProject(phase);
            ProjectDataTable hold = NewProject("TUN", "", ProjectDataTable.ProjectContractType.Overhead);
            hold.ProjectStatus = ProjectDataTable.Status.Hold;
            projects.AddProject(hold);

            Assert.Equal(1, projects.GetTotalPages("ProjectStatus = 'Active'"));
            // Active with client ACME takes BRG: and BRG:01 in descending ID order, because TUN:
            // is on hold.
            Assert.Equal(new[] { "BRG:01", "BRG:" }, Array.ConvertAll(projects.GetProject(ProjectDataTable.Status.Active, "ProjectID DESC", "ClientID = 'ACME'", 0), p => p.ProjectID));
            Assert.Equal("BRG:01", Assert.Single(projects.GetProject(ProjectDataTable.ProjectContractType.Fixed, "", "", 0)).ProjectID);
            // The range BRG: to BRG:99 covers the main project and its phase.
            Assert.Equal(2, projects.GetProject("BRG:", "BRG:99", "", "", 0).Length);
            Assert.Equal(3, projects.GetProject(0).Length);
            Assert.Equal(-1L, Scalar("SELECT ProjectIsPhase FROM Project WHERE ProjectID = 'BRG:01'"));

            ProjectDataTable main = projects.GetProject("BRG:", "BRG:", "", "", 0)[0];
            main.ProjectName = "Bridge";
            Assert.Equal(1, projects.UpdateProject(main, main.LastUpdated.Value));
            Assert.Equal("Bridge", projects.GetProject("BRG:", "BRG:", "", "", 0)[0].ProjectName);
            // The main project keeps ProjectIsPhase 0 after an update.
            Assert.Equal(0L, Scalar("SELECT ProjectIsPhase FROM Project WHERE ProjectID = 'BRG:'"));

            hold = projects.GetProject(ProjectDataTable.Status.Hold, "", "", 0)[0];
            // Changing the code and phase renames the project to TNL:A, leaving exactly one row
            // with that ID.
            hold.ProjectCode = "TNL";
            hold.ProjectPhase = "A";
            projects.UpdateProject(hold, hold.LastUpdated.Value);
            Assert.Equal("TNL", Assert.Single(projects.GetProject(ProjectDataTable.Status.Hold, "", "", 0)).ProjectCode);
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM Project WHERE ProjectID = 'TNL:A'"));

            // BRG: cannot be deleted while BRG:01 points to it; deleting the phase first frees it.
            Assert.Equal(1013, Code(() => projects.DeleteProject("BRG:")));
            Assert.Equal(1, projects.DeleteProject("BRG:01"));
            Assert.Equal(1, projects.DeleteProject("BRG:"));
            Assert.Single(projects.GetProject(0));
        }

        [Fact]
        public void EveryContractTypeIsStoredReadAndFilteredUnderOneName()
        {
            ConnectWithLookups();
            Project projects = new Project();
            // Each enum value becomes a project whose code is the value's name.
            foreach (ProjectDataTable.ProjectContractType type in Enum.GetValues(typeof(ProjectDataTable.ProjectContractType)))
                projects.AddProject(NewProject(type.ToString(), "", type));
            // The member named Marketting yields the ID Marketting:, but its stored contract type
            // reads Marketing, so the stored text and the enum name can differ. The next loop
            // checks that every value still filters and reads back as itself.
            Assert.Equal("Marketing", Scalar("SELECT ProjectConType FROM Project WHERE ProjectID = 'Marketting:'"));
            foreach (ProjectDataTable.ProjectContractType type in Enum.GetValues(typeof(ProjectDataTable.ProjectContractType)))
                Assert.Equal(type, Assert.Single(projects.GetProject(type, "", "", 0)).ProjectConType);

            // Moving the only Fixed project to CostPlusPercentage leaves two projects of that
            // type.
            ProjectDataTable changed = projects.GetProject(ProjectDataTable.ProjectContractType.Fixed, "", "", 0)[0];
            changed.ProjectConType = ProjectDataTable.ProjectContractType.CostPlusPercentage;
            projects.UpdateProject(changed, changed.LastUpdated.Value);
            Assert.Equal(2, projects.GetProject(ProjectDataTable.ProjectContractType.CostPlusPercentage, "", "", 0).Length);
        }

        [Fact]
        public void ProjectMistakesAreRefused()
        {
            ConnectWithLookups();
            Project projects = new Project();
            ProjectDataTable project = new ProjectDataTable();
            // The project is refused with 1011 while empty, with only a code, with a code and
            // name, and with a code, name and client. An unknown client is refused by the setter
            // itself, with 1012.
            Assert.Equal(1011, Code(() => projects.AddProject(project)));
            project.ProjectCode = "BRG";
            Assert.Equal(1011, Code(() => projects.AddProject(project)));
            project.ProjectName = "Bridge";
            Assert.Equal(1011, Code(() => projects.AddProject(project)));
            project.ClientID = "ACME";
            Assert.Equal(1011, Code(() => projects.AddProject(project)));
            Assert.Equal(1012, Code(() => project.ClientID = "NOBODY"));

            ProjectDataTable noAmount = NewProject("FIX", "", ProjectDataTable.ProjectContractType.Fixed);
            // A Fixed contract with a zero amount is refused with 1013.
            noAmount.ProjectConAmt = 0;
            Assert.Equal(1013, Code(() => projects.AddProject(noAmount)));
            projects.AddProject(NewProject("BRG", "", ProjectDataTable.ProjectContractType.Hourly));
            Assert.Equal(1011, Code(() => projects.AddProject(NewProject("BRG", "", ProjectDataTable.ProjectContractType.Hourly))));

            ProjectDataTable main = projects.GetProject(0)[0];
            main.ProjectName = "Bridge";
            // A stamp one day later gives 1015, and a project not in the file gives 1012.
            Assert.Equal(1015, Code(() => projects.UpdateProject(main, main.LastUpdated.Value.AddDays(1))));
            ProjectDataTable missing = NewProject("NEW", "", ProjectDataTable.ProjectContractType.Hourly);
            missing.ProjectID = "NEW:";
            Assert.Equal(1012, Code(() => projects.UpdateProject(missing, DateTime.UtcNow)));

            // A time entry, an expense entry or a transaction on BRG: each blocks its delete with
            // 1013. All three tables are cleared after each pass, so only one dependant exists at
            // a time.
            foreach (string dependant in new[] { "TimeEntry (TEID, ProjectID) VALUES ('" + Guid.NewGuid() + "', 'BRG:')",
                "ExpenseLog (ELID, ProjectID) VALUES ('" + Guid.NewGuid() + "', 'BRG:')",
                "TransactionTable (TransactionID, ProjectID) VALUES ('" + Guid.NewGuid() + "', 'BRG:')" })
            {
                Exec("INSERT INTO " + dependant);
                Assert.Equal(1013, Code(() => projects.DeleteProject("BRG:")));
                Exec("DELETE FROM TimeEntry; DELETE FROM ExpenseLog; DELETE FROM TransactionTable");
            }
        }
    }
}
