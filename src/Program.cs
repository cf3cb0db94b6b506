/*
 * Rewrites every stored report layout in the RaporTasarimi table as an XML layout. Main reads a
 * connection string from the console and loads all Id and Data rows into memory. For each row it
 * loads the bytes into an XtraReport, saves them again as XML and passes the result to
 * SaveLayoutToDb, which overwrites that row.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace SOLRETOR.DevExpress.CodeDOMConverter
{
    class Program
    {
        public const string TableName = "RaporTasarimi";
        public const string ColumnName = "Data";

        public static void Main(string[] args)
        {
            Console.WriteLine("SQL Bilgileri:");
            Console.Write("Connection String: ");
            string constring = Console.ReadLine();

            string query = "SELECT Id, Data FROM RaporTasarimi";
            using (SqlConnection connection =
                new SqlConnection(constring))
            {
                connection.Open();
                // All rows are buffered before any update, so the same open connection is free to
                // run each UPDATE afterwards.
                DataTable layouts = new DataTable();
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(command))
                    {
                        da.Fill(layouts);
                    }
                }
                Console.WriteLine($"{layouts.Rows.Count} adet tasarım listelendi");

                foreach (DataRow row in layouts.Rows)
                {
                    // A DBNull Data value fails the byte[] cast and stops the loop, and rows
                    // already processed stay updated.
                    int id = (int)row["Id"];
                    byte[] data = (byte[])row["Data"];

                    XtraReport report = new XtraReport();
                    using (MemoryStream source = new MemoryStream(data))
                    {
                        report.LoadLayout(source);
                    }

                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The report serves only to carry the layout between load and save.
                        report.SaveLayoutToXml(ms);

                        data = ms.ToArray();
                    }

                    SaveLayoutToDb(connection, id, data);
                }
            }
        }

        static void SaveLayoutToDb(SqlConnection connection, int id, byte[] data)
        {
            string query = "UPDATE RaporTasarimi SET Data = @data WHERE Id = @id";
            using (SqlCommand command = new SqlCommand(query, connection))
            {
                // The blob is passed as a parameter, so the XML bytes are stored unchanged.
                command.Parameters.AddWithValue("@data", data);
                command.Parameters.AddWithValue("@id", id);
                command.ExecuteNonQuery();
                Console.WriteLine($"{id} referanslı kayıt tekrar kayıt yapıldı");
            }
        }

    }
}
