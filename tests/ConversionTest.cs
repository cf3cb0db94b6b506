/*
 * Seeds the RaporTasarimi table with one CodeDOM-style layout per row, runs Program.Main against
 * the same database, then reads each row back and parses it as XML. Each layout declares xrLabel1
 * as an XRLabel, sets its Text and sets the report Name. After conversion, the root must carry
 * that Name, and an xrLabel1 element must carry ControlType and Text attributes. The test needs a
 * reachable PostgreSQL server that already has this table.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Npgsql;
using SOLRETOR.DevExpress.CodeDOMConverter;
using Xunit;

public class ConversionTest
{
    const string ConnectionString = "Host=/var/run/postgresql;Username=root;Database=root";
    static readonly (int, string)[] Rows = { (1, "Fatura"), (2, "Irsaliye") };

    [Fact]
    public void MainConvertsEveryRowToXml()
    {
        using var connection = new NpgsqlConnection(ConnectionString);
        connection.Open();
        // Emptying the table first keeps rows left from earlier runs out of the conversion and out
        // of the read-back.
        new NpgsqlCommand("DELETE FROM RaporTasarimi", connection).ExecuteNonQuery();
        foreach (var (id, name) in Rows)
        {
            string layout = "this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();\n"
                + $"this.xrLabel1.Text = \"{name} No\";\nthis.Name = \"{name}\";\n";
            var insert = new NpgsqlCommand("INSERT INTO RaporTasarimi VALUES (@id, @data)", connection);
            insert.Parameters.AddWithValue("id", id);
            insert.Parameters.AddWithValue("data", Encoding.UTF8.GetBytes(layout));
            insert.ExecuteNonQuery();
        }

        // Main gets the connection string on standard input, so it works on the rows just
        // inserted.
        Console.SetIn(new StringReader(ConnectionString));
        Program.Main(new string[0]);

        foreach (var (id, name) in Rows)
        {
            var select = new NpgsqlCommand("SELECT Data FROM RaporTasarimi WHERE Id = @id", connection);
            select.Parameters.AddWithValue("id", id);
            XElement root = XDocument.Load(new MemoryStream((byte[])select.ExecuteScalar())).Root;
            Assert.Equal("XtraReportsLayoutSerializer", root.Name.LocalName);
            Assert.Equal(name, (string)root.Attribute("Name"));
            Assert.Equal("DevExpress.XtraReports.UI.XRLabel", (string)root.Element("xrLabel1").Attribute("ControlType"));
            Assert.Equal(name + " No", (string)root.Element("xrLabel1").Attribute("Text"));
        }
    }
}
