/*
 * Supplies SQLite connections to files in the app's private Personal folder.
 * GetArticleDbConnection goes through GetDbPath, which copies the bundled TORDALORTest.db asset to
 * disk on first use. GetConnection opens TORDALORArticle.db directly, with no seeding.
 */
using System;
using System.IO;
using Android.App;
using SQLite;
using TORDALOR.Droid.Dependencies;
using TORDALOR.Interfaces;

namespace TORDALOR.Droid.Dependencies
{
    class SQLite_Android : ISQLite
    {
        public string GetDbPath(string filename)
        {
            string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string path = Path.Combine(documentsPath, filename);
            // The first call seeds the file from the bundled TORDALORTest.db asset. Existing files
            // are never overwritten, so changes to the asset do not reach installed copies.
            CopyDatabaseIfNotExists(path);
            return path;
        }

        public SQLiteAsyncConnection GetArticleDbConnection()
        {
            return new SQLiteAsyncConnection(GetDbPath("TORDALORTest.db"));
        }

        /// <summary>
        /// Runs only when no file exists at dbPath, so a database the app has already written to is
        /// left alone.
        /// </summary>
        static void CopyDatabaseIfNotExists(string dbPath)
        {
            if (!File.Exists(dbPath))
            {
                using (var br = new BinaryReader(Application.Context.Assets.Open("TORDALORTest.db")))
                {
                    using (var bw = new BinaryWriter(new FileStream(dbPath, FileMode.Create)))
                    {
                        // The asset stream is copied in 2048-byte chunks until Read returns 0.
                        // FileMode.Create makes the target file.
                        byte[] buf = new byte[2048];
                        int len = 0;
                        while ((len = br.Read(buf, 0, buf.Length)) > 0) bw.Write(buf, 0, len);
                    }
                }
            }
        }

        /// <summary>
        /// No asset is copied for this file. Its contents depend only on what the app writes
        /// through this connection.
        /// </summary>
        public SQLiteAsyncConnection GetConnection()
        {
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var path = System.IO.Path.Combine(documentsPath, "TORDALORArticle.db");
            var conn = new SQLiteAsyncConnection(path);
            return conn;
        }
    }
}
