using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using PELLANIA.Common.Base.ProcesseTrsformObject;
using PELLANIA.Common.Core;
using PELLANIA.MySQL.Models;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// One test for each thing the caller does, through PELLANIACore and the IVDMClient it hands out.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Shop makes one object of each kind the browse, property, backup and search tests look
        /// for. The trigger upper-cases names, so rows read back as ANN and BOB. The orders note is
        /// the value the searches find.
        /// </summary>
        private const string Shop =
            "CREATE TABLE customer (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(40) NULL COMMENT 'who', price DECIMAL(10,2) NULL);\n" +
            "CREATE TABLE orders (id INT NOT NULL PRIMARY KEY, customer_id INT NOT NULL, note TEXT NULL, INDEX ix_note_id (customer_id, id), " +
            "CONSTRAINT fk_customer FOREIGN KEY (customer_id) REFERENCES customer (id));\n" +
            "CREATE VIEW customer_names AS SELECT name FROM customer;\n" +
            "CREATE PROCEDURE list_customers() SELECT * FROM customer;\n" +
            "CREATE FUNCTION twice(x INT) RETURNS INT DETERMINISTIC RETURN x * 2;\n" +
            "CREATE EVENT purge_orders ON SCHEDULE EVERY 1 DAY DO DELETE FROM orders WHERE 1 = 0;\n" +
            "CREATE TRIGGER upper_name BEFORE INSERT ON customer FOR EACH ROW SET NEW.name = UPPER(NEW.name);\n" +
            "INSERT INTO customer (name, price) VALUES ('ann', 1.50), ('bob', NULL);\n" +
            "INSERT INTO orders VALUES (1, 1, 'needle in a haystack');";

        [Fact]
        public void Initialize_LoadsKeywordsMappingsAndCharsets()
        {
            var core = new PELLANIACore();
            core.Initialize();
            Assert.Contains("SELECT", core.KeyWords);
            // Single throws unless exactly one mapping row is named decimal.
            Assert.Equal("(L,F)", core.Mapping.Single(m => m.MySQL == "decimal").Format);
            Assert.Contains("utf8mb4_general_ci", core.Charset.Single(c => c.CharSet == "utf8mb4").Collate);
        }

        [Fact]
        public void GetClient_KeepsOneClientPerConnector()
        {
            var core = new PELLANIACore();
            core.Initialize();
            // A second GetClient with ConnectorID a gives a new client that takes the place of the
            // first. GetClients keeps one per connector, keyed by ClientName, so first is gone.
            var first = core.GetClient(new ConnectInfo { ConnectorID = "a", ClientName = "first" });
            var again = new ConnectInfo { ConnectorID = "a", ClientName = "again" };
            var second = core.GetClient(again);
            core.GetClient(new ConnectInfo { ConnectorID = "b", ClientName = "other" });
            Assert.NotSame(first, second);
            // GetClient also stores the client in the info's Handler.
            Assert.Same(second, again.Handler);
            Assert.Equal(new[] { "again", "other" }, core.GetClients().Keys.OrderBy(k => k));
            // GetConnect is keyed by the info object itself.
            Assert.Same(second, core.GetConnect()[again]);

            // Metadata clients live in their own maps, so the shared ConnectorID a leaves the two
            // plain clients in place.
            var meta = core.GetMetaDataClient(new ConnectInfo { ConnectorID = "a", ClientName = "meta" });
            Assert.Same(meta, core.GetMetaDataClient()["meta"]);
            Assert.Single(core.GetMetaDataConnect());
            Assert.Equal(2, core.GetConnect().Count);

            // BuildHandler gives a client without registering it.
            Assert.NotNull(core.BuildHandler());
            Assert.Equal(2, core.GetConnect().Count);
            // Calling Initialize again empties both maps.
            core.Initialize();
            Assert.Empty(core.GetConnect());
            Assert.Empty(core.GetMetaDataConnect());
        }

        [Fact]
        public void TestConnect_OpensOrReportsNumberAndText()
        {
            var core = new PELLANIACore();
            core.Initialize();
            var info = new ConnectInfo { ConnectorID = "connect", ClientName = "connect" };
            var client = core.GetClient(info);
            // Success gives an open connection and an empty message.
            Assert.True(client.TestConnect(info, out var conn, out var message));
            Assert.Equal(ConnectionState.Open, conn.State);
            Assert.Equal("", message);

            info.Password = "wrong";
            // A wrong password gives no connection, and the message starts with the server's error
            // number and a dash.
            Assert.False(client.TestConnect(info, out conn, out message));
            Assert.Null(conn);
            Assert.StartsWith("1045-", message);
        }

        [Fact]
        public void Browse_ListsTheServerTree()
        {
            var client = Server.Open("browse", out var db, Shop);
            var key = client.ColumnKey;
            Assert.Contains(db, client.GetDataBases().Column(key.DataBaseNameColumnName));
            // Views are listed apart from tables, so customer_names is missing here.
            Assert.Equal(new[] { "customer", "orders" }, client.GetTablesByDataBase(db).Column(key.TableNameColumnName));
            Assert.Equal(new[] { "customer_names" }, client.GetViewsByDataBase(db).Column(key.TableNameColumnName));
            Assert.Equal(new[] { "list_customers" }, client.GetProcedureByDataBase(db).Column(key.ProcedureAndFunctionName));
            Assert.Equal(new[] { "twice" }, client.GetFunctionByDataBase(db).Column(key.ProcedureAndFunctionName));
            Assert.Equal(new[] { "purge_orders" }, client.GetEventByDataBase(db).Column(key.EventName));
        }

        [Fact]
        public void ListsEnginesCharsetsAndPlugins()
        {
            var client = Server.Open("lists", out _);
            var key = client.ColumnKey;
            Assert.Contains("InnoDB", client.GetEngines().Column(key.EngineName));
            Assert.Contains("utf8mb4", client.GetCharSets().Column(key.CharSetName));
            Assert.Contains("InnoDB", client.GetPlugins().Column(key.PluginName));
        }

        [Fact]
        public void ListsFieldsAndTriggers()
        {
            var client = Server.Open("fields", out var db, Shop);
            var key = client.ColumnKey;
            var fields = client.GetTableFieldInfo(db, "customer");
            Assert.Equal(new[] { "id", "name", "price" }, fields.Column(key.FieldName));
            // Index 2 is price, and its type keeps the precision and the scale.
            Assert.Equal("decimal(10,2)", fields.Column(key.FieldType)[2]);
            Assert.Equal(new[] { "upper_name" }, client.GetTableTriggerInfo(db, "customer").Column(key.TriggerName));
        }

        [Fact]
        public void CreatesATableFromAFieldGrid()
        {
            var client = Server.Open("create", out var db);
            var grid = client.GetCreateTableDataSet().Tables[0];
            // Each grid row holds a name, a type, a length, a size, three flags and a comment.
            // Going by RuleTests, the second flag gives NOT NULL and the third gives
            // AUTO_INCREMENT. The first flag puts a NOT NULL column into the primary key.
            grid.Rows.Add("id", "int", 0u, 0u, true, true, true, "key");
            grid.Rows.Add("name", "varchar", 20u, 0u, false, false, false, "");
            grid.Rows.Add("price", "decimal", 10u, 2u, false, false, false, "");
            var sql = client.BuildCreateTableSQL(grid, "item", db, "utf8mb4", "utf8mb4_general_ci", "InnoDB");
            Assert.True(client.ExecuteSQL(sql, db, out var message), message);

            var fields = client.GetTableFieldInfo(db, "item").Tables[0];
            // The server reports int with its display width, so it reads int(11) although no
            // length was given.
            Assert.Equal(new[] { "int(11)", "varchar(20)", "decimal(10,2)" }, fields.Rows.Cast<DataRow>().Select(r => r["COLUMN_TYPE"]));
            Assert.Equal("PRI", fields.Rows[0]["COLUMN_KEY"]);
            Assert.Equal("auto_increment", fields.Rows[0]["EXTRA"]);
            Assert.Equal("key", fields.Rows[0]["COLUMN_COMMENT"]);
        }

        [Fact]
        public void OpensATableInTheDesigner()
        {
            var client = Server.Open("design", out var db, Shop);
            var design = client.GetDesignTableDataSet(db, "customer");
            var id = design.Tables[0].Rows[0];
            // FieldIsNull is true on the NOT NULL id and false on the nullable name.
            Assert.Equal(("id", "int", true, true, true), ((string)id["FieldName"], (string)id["FieldType"], (bool)id["FieldIsPrimary"], (bool)id["FieldIsNull"], (bool)id["FieldIsAuto"]));
            var name = design.Tables[0].Rows[1];
            Assert.Equal((40u, false, "who"), ((uint)name["FieldLength"], (bool)name["FieldIsNull"], (string)name["FieldComment"]));
            var price = design.Tables[0].Rows[2];
            Assert.Equal((10u, 2u), ((uint)price["FieldLength"], (uint)price["FieldSize"]));
            // Rows load unchanged, so GetChanges sees only later edits.
            Assert.Null(design.Tables[0].GetChanges());

            var settings = design.Tables[1].Rows[0];
            Assert.Equal("InnoDB", settings["EngineName"]);
            Assert.Equal("utf8mb4", settings["CharSetName"]);
            Assert.StartsWith("utf8mb4_", (string)settings["CollateName"]);
            // CreateSQL holds only the ALTER TABLE prefix, ending in a space.
            Assert.Equal($"ALTER TABLE `{db}`.`customer` ", settings["CreateSQL"]);
        }

        [Fact]
        public void EditsATablesRows()
        {
            var client = Server.Open("rows", out var db, "CREATE TABLE pet (id INT NOT NULL PRIMARY KEY, name VARCHAR(20) NULL, `order` INT NULL, " +
                "born DATETIME NULL, price DECIMAL(6,2) NULL); INSERT INTO pet VALUES (1, 'rex', 3, '2020-01-02 03:04:05', 1.50), (2, 'tom', 5, '2021-02-03 04:05:06', 2.25);");
            var content = client.GetTableContent(db, "pet");
            var rows = content.Tables[0];
            rows.Rows.Add(3, "kit", 1, DBNull.Value, DBNull.Value);
            // CommitTableContent reads three tables. Tables[0] carries the added rows to insert.
            // pairs holds each edited row's stored values followed by its new ones. deleted holds
            // the rows to remove.
            var pairs = rows.Clone();
            pairs.TableName = "pairs";
            // This row is imported before the edit below, so the copy keeps the stored values.
            pairs.ImportRow(rows.Rows[0]);
            rows.Rows[0]["name"] = "max";
            pairs.Rows.Add(1, "max", 4, new DateTime(2027, 5, 6, 7, 8, 9), 3.75m);
            var deleted = rows.Clone();
            deleted.TableName = "deleted";
            // Row 2 is deleted and is missing from the result.
            deleted.ImportRow(rows.Rows[1]);
            content.Tables.Add(pairs);
            content.Tables.Add(deleted);

            // A reserved word as a column name, a date and a decimal, written under a culture with a decimal comma.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { client.CommitTableContent(db, "pet", content); }
            finally { CultureInfo.CurrentCulture = culture; }
            var result = client.RunCommand($"SELECT CONCAT_WS(' ', id, name, `order`, born, price) AS r FROM `{db}`.pet ORDER BY id").Column("r");
            // CONCAT_WS skips NULLs, so the inserted row with no date or price reads 3 kit 1. The
            // decimal arrives as 3.75 despite the decimal comma.
            Assert.Equal(new[] { "1 max 4 2027-05-06 07:08:09 3.75", "3 kit 1" }, result);
        }

        [Fact]
        public void RunsSql()
        {
            var client = Server.Open("sql", out var db);
            Assert.True(client.ExecuteSQL("CREATE TABLE n (v INT); INSERT INTO n VALUES (1), (2);", db, out var message), message);
            Assert.Equal("2", client.RunCommand($"SELECT COUNT(*) AS c FROM `{db}`.n").Column("c")[0]);
            Assert.True(client.RunCommand($"UPDATE `{db}`.n SET v = v + 10", out message), message);
            Assert.True(client.RunCommand($"SELECT SUM(v) AS s FROM `{db}`.n", out message, out var result), message);
            // After adding 10 to each of 1 and 2: 11 + 12 = 23.
            Assert.Equal("23", result.Column("s")[0]);
            // This overload reports success even for a statement that returns no rows.
            Assert.True(client.RunCommand($"UPDATE `{db}`.n SET v = v + 1", out message, out _), message);

            // A CHAR(36) value that is no Guid makes the adapter fail; a single SELECT is read again
            // as text, NULL kept, while a batch is not run again.
            Assert.True(client.ExecuteSQL("CREATE TABLE g (u CHAR(36) NULL); INSERT INTO g VALUES (NULL), ('not a guid');", db, out message), message);
            Assert.True(client.RunCommand($"SELECT u FROM `{db}`.g", out message, out result), message);
            Assert.Equal(new object[] { DBNull.Value, "not a guid" }, result.Tables[0].Rows.Cast<DataRow>().Select(r => r["u"]));
            // The batch fails on the Guid read, yet its INSERT ran exactly once: n goes from two
            // rows to three, not four.
            Assert.False(client.RunCommand($"INSERT INTO `{db}`.n VALUES (3); SELECT u FROM `{db}`.g", out message, out _));
            Assert.Equal("3", client.RunCommand($"SELECT COUNT(*) AS c FROM `{db}`.n").Column("c")[0]);
        }

        [Fact]
        public void RunsAScriptWithProgressCallbacks()
        {
            var client = Server.Open("script", out var db);
            int executed = 0, completed = 0, errors = 0;
            var ok = client.ExecuteSQLFile("CREATE TABLE s (v INT);\nINSERT INTO s VALUES (1);\nINSERT INTO s VALUES (2);", db,
                (s, e) => errors++, (s, e) => executed++, (s, e) => completed++, out var message);
            Assert.True(ok, message);
            // The script has three statements, so the per-statement callback fires three times,
            // the completion callback once and the error callback never.
            Assert.Equal((3, 1, 0), (executed, completed, errors));
            Assert.Equal("2", client.RunCommand($"SELECT COUNT(*) AS c FROM `{db}`.s").Column("c")[0]);
        }

        [Fact]
        public void ShowsPropertiesOfALinkADatabaseAndATable()
        {
            var client = Server.Open("properties", out var db, Shop);
            var link = Assert.IsType<MySQLLinkInfo>(client.GetLinkProperty());
            Assert.Equal("backend", link.NormalValues["User"]);
            Assert.Contains("MariaDB", link.NormalValues["Version"]);
            Assert.Contains(link.Properties["Users"], p => ((DataBaseUserInfo)p).User == "backend");
            Assert.Contains(link.Properties["DataBaseSize"], p => ((DataBaseSizeInfo)p).DataBase == db);
            Assert.Contains(link.Properties["GlobalVariables"], p => ((StatusOrVariableInfo)p).Variable_name == "version");

            var database = Assert.IsType<DataBaseViewInfo>(client.GetDataBaseProperty(db));
            Assert.Equal("utf8mb4", database.NormalValues["CharSet"]);
            Assert.Equal(new[] { "customer", "orders" }, database.Properties["Tables"].Select(p => ((TablesInfo)p).TABLE_NAME));
            // Each of the four lists holds the single object Shop makes.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "Views", "Procedures", "Functions", "Events" }.Select(k => database.Properties[k].Count));

            var table = Assert.IsType<TableViewInfo>(client.GetTableProperty(db, "orders"));
            Assert.Equal("InnoDB", table.NormalValues["Engine"]);
            Assert.Equal("id", table.NormalValues["PrimaryKey"]);
            Assert.Contains("ix_note_id(customer_id,id)", table.NormalValues["Indexes"]);
            Assert.Equal("fk_customer(customer_id)->customer(id)", table.NormalValues["ForeignKeys"]);
        }

        [Fact]
        public void FindsAValueInADatabaseAndInTheServer()
        {
            var client = Server.Open("find", out var db, Shop);
            // The arguments are value, validation and database. Part of a value matches, and each
            // hit gives the database, table, column and value.
            var found = client.GetValueInDataBase("haystack", "IS NOT NULL", db).Tables[0];
            Assert.Equal(new object[] { db, "orders", "note", "needle in a haystack" }, Assert.Single(found.Rows.Cast<DataRow>()).ItemArray);
            var server = client.GetValueInServer("needle in a hay", "IS NOT NULL").Tables[0];
            Assert.Contains(server.Rows.Cast<DataRow>(), r => (string)r["Dbname"] == db && (string)r["Tbname"] == "orders");
        }

        [Fact]
        public void BacksUpADatabaseOrATable()
        {
            var client = Server.Open("backup", out var db, Shop);
            var dir = Directory.CreateTempSubdirectory().FullName;
            string Dump(Func<string, (bool, string)> backup, string name)
            {
                var file = Path.Combine(dir, name + ".sql");
                var (ok, message) = backup(file);
                Assert.True(ok, message);
                return File.ReadAllText(file);
            }
            string message;
            // Each lambda assigns message, and the tuple's second item reads it back.
            var all = Dump(f => (client.BackupsDataBase(db, f, out message), message), "all");
            // The dump names the trigger without backquotes.
            Assert.All(new[] { "CREATE TABLE `orders`", "INSERT INTO `orders`", "PROCEDURE `list_customers`", "EVENT `purge_orders`", "TRIGGER upper_name" }, s => Assert.Contains(s, all));
            var noData = Dump(f => (client.BackupsDataBaseNoData(db, f, out message), message), "nodata");
            Assert.Contains("CREATE TABLE `customer`", noData);
            Assert.DoesNotContain("INSERT INTO", noData);
            var routines = Dump(f => (client.BackupsDataBaseRoutines(db, f, out message), message), "routines");
            Assert.Contains("FUNCTION `twice`", routines);
            Assert.DoesNotContain("CREATE TABLE", routines);
            Assert.DoesNotContain("EVENT", routines);
            var events = Dump(f => (client.BackupsDataBaseEvents(db, f, out message), message), "events");
            Assert.Contains("EVENT `purge_orders`", events);
            Assert.DoesNotContain("PROCEDURE", events);
            var table = Dump(f => (client.BackupsTable(db, "orders", f, out message), message), "table");
            Assert.Contains("INSERT INTO `orders`", table);
            // A table backup carries no views.
            Assert.DoesNotContain("`customer_names`", table);
            var tableNoData = Dump(f => (client.BackupsTableNoData(db, "orders", f, out message), message), "tablenodata");
            Assert.Contains("CREATE TABLE `orders`", tableNoData);
            Assert.DoesNotContain("INSERT INTO", tableNoData);

            var copy = Server.Open("backup_copy", out var copyDb);
            // The full dump runs as a script in a fresh database and brings back the routines,
            // triggers and rows.
            Assert.True(copy.ExecuteSQLFile(all, copyDb, (s, e) => { }, (s, e) => { }, (s, e) => { }, out message), message);
            Assert.Equal(new[] { "list_customers" }, copy.GetProcedureByDataBase(copyDb).Column("ROUTINE_NAME"));
            Assert.Equal(new[] { "upper_name" }, copy.GetTableTriggerInfo(copyDb, "customer").Column("TRIGGER_NAME"));
            Assert.Equal(new[] { "needle in a haystack" }, copy.RunCommand($"SELECT note FROM `{copyDb}`.orders").Column("note"));

            // An unknown database fails, and the message names it.
            Assert.False(client.BackupsDataBase("t_missing", Path.Combine(dir, "missing.sql"), out message));
            Assert.Contains("t_missing", message);
        }

        [Fact]
        public void ReadsSeveralTablesAtOnce()
        {
            var client = Server.Open("data", out var db, Shop);
            var data = client.GetTableData(db, new List<string> { "customer", "orders" });
            // Result tables are named after their source tables.
            Assert.Equal(new[] { "ANN", "BOB" }, data.Tables["customer"].Rows.Cast<DataRow>().Select(r => r["name"]));
            Assert.Equal("needle in a haystack", data.Tables["orders"].Rows[0]["note"]);
        }

        [Fact]
        public void ShowsTheCreateTextOfRoutinesEventsAndTriggers()
        {
            var client = Server.Open("routines", out var db, Shop);
            Assert.Contains("SELECT * FROM customer", client.GetProcedureSQL(db, "list_customers").Column("Create Procedure")[0]);
            Assert.Contains("RETURN x * 2", client.GetFunctionSQL(db, "twice").Column("Create Function")[0]);
            Assert.Contains("EVERY 1 DAY", client.GetEventSQL(db, "purge_orders").Column("Create Event")[0]);
            Assert.Contains("UPPER(NEW.name)", client.GetTriggerSQL(db, "upper_name").Column("SQL Original Statement")[0]);
        }

        [Fact]
        public void BuildsTerminalAndMonitorArguments()
        {
            var connect = new Connect { Server = "db1", UserID = "root", Password = "pw", Port = 3306, DataBase = "shop" };
            // The short form puts each value right after its flag, the password included, and
            // passes no database.
            Assert.Equal("-hdb1 -uroot -ppw -P3306", connect.GetMySqlClientArguments());
            Assert.Equal("--host=db1 --user=root --password=pw --port=3306 --databases=shop", connect.GetMonitorArguments());
            Assert.Equal("root@db1", connect.GetWindowTitle());
        }
    }
}
