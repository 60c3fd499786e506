/*
 * Checks how the client that the core builds turns a column grid into CREATE TABLE text, commits
 * row edits that hold NULL, searches values in one database or across the server, and reports
 * failing statements. The two CREATE TABLE tests need no server; they fill the client's own empty
 * column table through Grid. The other tests each get a fresh database from Server.Open, act
 * through the client, then read the outcome back with plain SELECTs or the returned messages.
 */
using System;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using PELLANIA.Common.Base.Interfaces;
using PELLANIA.Common.Core;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the CREATE TABLE text, row edits with NULL, the search and the
    /// "number-text" messages of failing statements.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Starts from the empty table that GetCreateTableDataSet returns, so the rows follow the
        /// client's own column layout; each array must match that column count and order, or
        /// Rows.Add throws.
        /// </summary>
        private static DataTable Grid(IVDMClient client, params object[][] rows)
        {
            var grid = client.GetCreateTableDataSet().Tables[0];
            foreach (var row in rows)
                grid.Rows.Add(row);
            return grid;
        }

        [Fact]
        public void CreateTableSql_WithKey_KeepsTheCommaAndKeysOnlyNotNullColumns()
        {
            var client = new PELLANIACore().BuildHandler();
            // Each row is name, type, length, decimals, three flags and a comment; in the expected
            // text only id is the key and takes AUTO_INCREMENT, and the geometry row for shape
            // does not appear at all.
            var grid = Grid(client,
                new object[] { "id", "int", 0u, 0u, true, true, true, "it's the key" },
                new object[] { "code", "char", 4u, 0u, true, false, false, "" },
                new object[] { "shape", "geometry", 0u, 0u, false, false, false, "" },
                new object[] { "price", "decimal", 10u, 2u, false, true, false, "" });
            // A comma follows the last column because the PRIMARY KEY line comes after it, and the
            // quote in "it's" is doubled inside the COMMENT text.
            Assert.Equal("CREATE TABLE `shop`.`item`  (\r\n" +
                "`id` int  NOT NULL  AUTO_INCREMENT COMMENT 'it''s the key',\r\n" +
                "`code` char(4)  NULL COMMENT '',\r\n" +
                "`price` decimal(10,2)  NOT NULL COMMENT '',\r\n" +
                "PRIMARY KEY (`id`)\r\n" +
                ")ENGINE = MyISAM CHARACTER SET = latin1 COLLATE = latin1_bin;",
                client.BuildCreateTableSQL(grid, "item", "shop", "latin1", "latin1_bin", "MyISAM"));
        }

        [Fact]
        public void CreateTableSql_WithoutKey_TrimsTheCommaAndTakesTheDefaults()
        {
            var client = new PELLANIACore().BuildHandler();
            // With no key column, the last column line ends without a comma, and the empty
            // charset, collation and engine become utf8, utf8_general_ci and InnoDB.
            var grid = Grid(client, new object[] { "name", "varchar", 20u, 0u, false, false, false, "" });
            Assert.Equal("CREATE TABLE `shop`.`item`  (\r\n`name` varchar(20)  NULL COMMENT ''\r\n" +
                ")ENGINE = InnoDB CHARACTER SET = utf8 COLLATE = utf8_general_ci;",
                client.BuildCreateTableSQL(grid, "item", "shop", "", "", ""));
        }

        [Fact]
        public void CommitTableContent_KeepsNullInInsertUpdateAndDelete()
        {
            var client = Server.Open("commit_null", out var db, "CREATE TABLE pet (id INT NOT NULL PRIMARY KEY, name VARCHAR(20) NULL, age INT NULL);" +
                "INSERT INTO pet VALUES (1, 'rex', 3), (2, NULL, NULL), (3, 'tom', NULL);");
            var content = client.GetTableContent(db, "pet");
            var rows = content.Tables[0];
            // Row 4 is new in the grid, so the commit has to insert it with both NULLs kept.
            rows.Rows.Add(4, DBNull.Value, DBNull.Value);
            // The pairs table holds each edited row twice, first as stored and then as edited; row
            // 1 is imported before the edits on 68 and 69, so that copy keeps rex and 3.
            var pairs = rows.Clone();
            pairs.TableName = "pairs";
            pairs.ImportRow(rows.Rows[0]);
            pairs.Rows.Add(1, DBNull.Value, DBNull.Value);
            pairs.ImportRow(rows.Rows[1]);
            pairs.Rows.Add(2, "kit", 7);
            rows.Rows[0]["name"] = DBNull.Value;
            rows.Rows[1]["name"] = "kit";
            // Row 3 (tom) goes into the deleted table, so the commit has to remove it.
            var deleted = rows.Clone();
            deleted.TableName = "deleted";
            deleted.ImportRow(rows.Rows[2]);
            content.Tables.Add(pairs);
            content.Tables.Add(deleted);

            client.CommitTableContent(db, "pet", content);
            // IFNULL turns NULL into the text NULL so that the joined rows can tell it apart from
            // an empty string; row 3 must be gone.
            var result = client.RunCommand($"SELECT id, IFNULL(name, 'NULL') AS name, IFNULL(age, 'NULL') AS age FROM `{db}`.pet ORDER BY id").Tables[0];
            Assert.Equal(new[] { "1 NULL NULL", "2 kit 7", "4 NULL NULL" }, result.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
        }

        [Fact]
        public void Search_FiltersByValiditionAndContentAndSkipsOnlySystemDatabases()
        {
            var client = Server.Open("search", out var db, "CREATE TABLE note (id INT, body TEXT, tag VARCHAR(10)); CREATE TABLE num (n INT);" +
                "INSERT INTO note VALUES (1, 'red apple', NULL), (2, 'green pear', 'fruit'); INSERT INTO num VALUES (5);");
            // Flattens each hit to table.column=value and sorts the results, so the assertions do
            // not depend on row order.
            string[] Found(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>().Select(r => $"{r["Tbname"]}.{r["attribute"]}={r["value"]}").OrderBy(s => s).ToArray();

            // An empty search text with IS NOT NULL lists each non-null value; num.n=5 and note.id
            // are not in the expected set.
            Assert.Equal(new[] { "note.body=green pear", "note.body=red apple", "note.tag=fruit" }, Found(client.GetValueInDataBase("", "IS NOT NULL", db)));
            // A null search text with IS NULL finds the single NULL tag, and its value reads as
            // empty.
            Assert.Equal(new[] { "note.tag=" }, Found(client.GetValueInDataBase(null, "IS NULL", db)));
            Assert.Equal(new[] { "note.body=red apple" }, Found(client.GetValueInDataBase("apple", "IS NOT NULL", db)));
            // A quote in the search text must give no hits and no error.
            Assert.Empty(Found(client.GetValueInDataBase("it's", "IS NOT NULL", db)));

            // "form" is a part of INFORMATION_SCHEMA, yet a user database.
            Assert.True(client.ExecuteSQL("DROP DATABASE IF EXISTS form; CREATE DATABASE form; CREATE TABLE form.t (v VARCHAR(20)); INSERT INTO form.t VALUES ('red apple');", db, out var message), message);
            Assert.Equal(new[] { "note.body=red apple", "t.v=red apple" }, Found(client.GetValueInServer("red apple", "IS NOT NULL")));
            // The names are upper-cased, so the check against MYSQL holds whatever case the server
            // reports.
            var system = client.GetValueInServer("", "IS NOT NULL").Tables[0].Rows.Cast<DataRow>().Select(r => ((string)r["Dbname"]).ToUpper());
            Assert.DoesNotContain("MYSQL", system);
        }

        [Fact]
        public void FailingStatements_ReportNumberAndText()
        {
            var client = Server.Open("failing", out var db);
            // Messages take the form number-text; 1146 is the server error for a missing table and
            // 1064 the error for bad syntax.
            Assert.False(client.RunCommand($"DELETE FROM `{db}`.missing", out var message));
            Assert.StartsWith("1146-", message);
            Assert.False(client.RunCommand($"SELECT * FROM `{db}`.missing", out message, out var result));
            Assert.Null(result);
            Assert.StartsWith("1146-", message);
            Assert.False(client.ExecuteSQL("SELEC 1", db, out message));
            Assert.StartsWith("1064-", message);

            Exception error = null;
            // ExecuteSQLFile still returns true when a statement fails; the first handler receives
            // the failure as MySqlScriptErrorEventArgs, and the test keeps its exception.
            Assert.True(client.ExecuteSQLFile("CREATE TABLE s (v INT);\nINSERT INTO missing VALUES (1);", db,
                (s, e) => error = ((MySqlScriptErrorEventArgs)e).Exception, (s, e) => { }, (s, e) => { }, out message), message);
            Assert.Equal(1146, Assert.IsType<MySqlException>(error).Number);
        }
    }
}
