/*
 * Tests the plant master-data screens end to end through their HTTP handlers, logged in as admin:
 * places, lines, stations, machines, operators and plastic settings. Each test makes a unique name
 * or number, saves a row, reads its ID back from the database by that value, then checks the list
 * and combobox output before deleting it. Saves and deletes answer with the literal strings "true"
 * or "false", and lists answer with JSON, so assertions look for exact JSON fragments. The last
 * test checks that three manage pages show the user field to an admin session and redirect a new
 * session to the login page.
 */
using Xunit;

namespace MESWebSite.Tests
{
    public class PlantTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own admin
        /// session from Site.Admin().
        /// </summary>
        private readonly Site site = Site.Admin();

        /// <summary>
        /// Reads one column of the first matching row. Only the value is a parameter; table, key
        /// and column are spliced into the SQL inside brackets, and every caller here passes fixed
        /// literal names.
        /// </summary>
        private string IdOf(string table, string key, string column, string value)
        {
            return Site.Scalar<string>("SELECT [" + key + "] FROM [" + table + "] WHERE [" + column + "] = @value", new { value });
        }

        [Fact]
        public void PlacesAreAddedEditedListedAndDeleted()
        {
            string name = Site.Unique("P");
            // A PlaceID of "0" makes SaveInfo insert a new row; passing the ID read back from the
            // database makes it update that row instead.
            Assert.Equal("true", site.Handler("PlaceHandler", "SaveInfo", new { PlaceID = "0", FactoryID = "F1", PlaceName = name, Des = "d" }));
            string id = IdOf("tb_Place", "PlaceID", "PlaceName", name);
            Assert.Equal("true", site.Handler("PlaceHandler", "SaveInfo", new { PlaceID = id, FactoryID = "F1", PlaceName = name, Des = "d2" }));
            Assert.Contains("\"Des\":\"d2\"", site.Handler("PlaceHandler", "QueryList", new { page = 1, rows = 10, PlaceName = name, FactoryID = "F1" }));
            // The same name under factory F2 gives a total of 0, so the list filters on FactoryID
            // as well as on the name.
            Assert.Contains("\"total\":0", site.Handler("PlaceHandler", "QueryList", new { page = 1, rows = 10, PlaceName = name, FactoryID = "F2" }));
            Assert.Contains(name, site.Handler("PlaceHandler", "QueryForCombobox"));
            Assert.Equal("true", site.Handler("PlaceHandler", "DelInfo", new { PlaceID = id }));
            // Deleting the same ID a second time answers "false" because the row is already gone.
            Assert.Equal("false", site.Handler("PlaceHandler", "DelInfo", new { PlaceID = id }));
        }

        [Fact]
        public void LinesShowTheirPlaceAndFeedTheCombobox()
        {
            string name = Site.Unique("L");
            // The PlaceID is an existing place row that the test expects to be present. The list
            // joins each line to its place, so the line shows that place's name.
            Assert.Equal("true", site.Handler("LineHandler", "SaveInfo", new { LineID = "0", PlaceID = "4b6f0a52-1c3e-4d7a-8e9f-000000000001", LineName = name, Des = "" }));
            Assert.Contains("\"PlaceName\":\"注塑车间\"", site.Handler("LineHandler", "QueryList", new { LineName = name }));
            Assert.Contains(name, site.Handler("LineHandler", "QueryForCombobox"));
            Assert.Equal("true", site.Handler("LineHandler", "DelInfo", new { LineID = IdOf("tb_Line", "LineID", "LineName", name) }));
        }

        [Fact]
        public void StationsKeepTheChangeMouldCountPostedAsTime()
        {
            string no = Site.Unique("S");
            // The posted "time" field is stored as ChangeMould: "5" comes back as the number 5.
            // The list also shows the saving admin's ID in upper case and the linked line's name.
            Assert.Equal("true", site.Handler("StationHandler", "SaveInfo", new { StationID = "0", LineID = "68dd1857-5e78-43f9-a065-6be76335e7fe", StationNo = no, Des = "", time = "5" }));
            Assert.Contains("\"ChangeMould\":5,\"UserID\":\"" + Site.AdminID.ToUpper() + "\",\"LineName\":\"注塑线\"",
                site.Handler("StationHandler", "QueryList", new { StationNo = no }));
            Assert.Contains(no, site.Handler("StationHandler", "QueryForCombobox", new { StationNo = no }));
            // A save with an empty LineID and an empty time is still accepted.
            Assert.Equal("true", site.Handler("StationHandler", "SaveInfo", new { StationID = "0", LineID = "", StationNo = Site.Unique("S"), Des = "", time = "" }));
            // A LineID that matches no line still returns this station, so the assertion holds
            // whatever LineID is posted.
            Assert.Contains(no, site.Handler("StationHandler", "QueryForComboboxByLineID", new { LineID = "ignored" }));
            Assert.Equal("true", site.Handler("StationHandler", "DelInfo", new { StationID = IdOf("tb_Station", "StationID", "StationNo", no) }));
            // Without a filter the combobox lists every station, so the station number's absence
            // shows the delete took effect.
            Assert.DoesNotContain(no, site.Handler("StationHandler", "QueryForCombobox"));
        }

        [Fact]
        public void MachinesAreAddedEditedAndDeleted()
        {
            string no = Site.Unique("M");
            Assert.Equal("true", site.Handler("MachineHandler", "SaveInfo", new { MachineID = "0", MachineNo = no, Des = "a" }));
            string id = IdOf("tb_Machine", "MachineID", "MachineNo", no);
            Assert.Equal("true", site.Handler("MachineHandler", "SaveInfo", new { MachineID = id, MachineNo = no, Des = "b" }));
            Assert.Contains("\"Des\":\"b\"", site.Handler("MachineHandler", "QueryList", new { MachineNo = no }));
            Assert.Contains(no, site.Handler("MachineHandler", "QueryForCombobox"));
            Assert.Equal("true", site.Handler("MachineHandler", "DelInfo", new { MachineID = id }));
        }

        [Fact]
        public void OperatorsShowTheirStation()
        {
            string no = Site.Unique("S"), name = Site.Unique("O");
            // The station's save result is not checked; the test only needs a station ID to attach
            // the operator to.
            site.Handler("StationHandler", "SaveInfo", new { StationID = "0", LineID = "", StationNo = no, Des = "", time = "0" });
            string station = IdOf("tb_Station", "StationID", "StationNo", no);
            Assert.Equal("true", site.Handler("OperatorHandler", "SaveInfo", new { OperatorID = "0", StationID = station, OperatorNo = "7", OperatorName = name, OperatorPsw = "x", Des = "" }));
            Assert.Contains("\"StationNo\":\"" + no + "\"", site.Handler("OperatorHandler", "QueryList", new { OperatorName = name, StationID = station }));
            Assert.Equal("true", site.Handler("OperatorHandler", "DelInfo", new { OperatorID = IdOf("tb_Operator", "OperatorID", "OperatorName", name) }));
        }

        [Fact]
        public void PlasticSettingsTurnNumbersThatDoNotParseIntoZero()
        {
            string stock = Site.Unique("K"), station = System.Guid.NewGuid().ToString();
            // CycleTime, IsBackup and PrinterNo are whole numbers. Weight "12.5" is not, and
            // StationID is a fresh GUID that links to no station.
            Assert.Equal("true", site.Handler("PlasticHandler", "SaveInfo", new { ID = "0", StockNo = stock, PartNo = "P1", CycleTime = "40",
                StationID = station, IsBackup = "1", Weight = "12.5", OpenDebugTime = "3", PrinterNo = "2" }));
            // "12.5" does not parse as a whole number, so Weight is stored as 0, while "40" and
            // "1" keep their values.
            Assert.Contains("\"CycleTime\":40,\"IsBackup\":1,\"Weight\":0,", site.Handler("PlasticHandler", "QueryList", new { StockNo = stock }));
            Assert.Contains(stock, site.Handler("PlasticHandler", "QueryForCombobox", new { StationID = station }));
            Assert.Equal("true", site.Handler("PlasticHandler", "DelInfo", new { ID = IdOf("tb_Plastic", "ID", "StockNo", stock) }));
        }

        [Fact]
        public void FactoryDeviceAndDefectPagesAskForTheLogin()
        {
            foreach (string page in new[] { "Factory", "Device", "Defect" })
            {
                Assert.Contains("id=\"UserID\"", site.Get("Manage/" + page + ".aspx"));
                // A new Site with no login gets a redirect, and its Location header points to the
                // login page with a query string.
                Assert.StartsWith("/Login.aspx?", new Site().Send("Manage/" + page + ".aspx").Headers.Location.OriginalString);
            }
        }
    }
}
