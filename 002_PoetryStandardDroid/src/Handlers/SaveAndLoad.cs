/*
 * Reads and writes files in the app's documents folder for shared code, and is registered with the
 * Xamarin.Forms dependency service. Every path comes from CreatePathToFile, so callers pass bare
 * file names. Besides the plain text helpers, WriteFile and ReadFile round-trip the shared
 * Constants.AllApprovedShairList through shairi.xml with XmlSerializer.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading.Tasks;
using PoetryStandard.Interfaces;
using PoetryStandard.PublicClasses;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(PoetryStandard.Droid.Handlers.SaveAndLoad))]
namespace PoetryStandard.Droid.Handlers
{
    public class SaveAndLoad : ISaveAndLoad
    {
        public async Task SaveTextAsync(string filename, string text)
        {
            string documentsPath = CreatePathToFile(filename);
            // CreateText truncates an existing file, so each save replaces the whole contents.
            using (System.IO.StreamWriter sw = System.IO.File.CreateText(documentsPath))
            {
                await sw.WriteAsync(text);
            }
        }

        public async Task<string> LoadTextAsync(string filename)
        {
            string documentsPath = CreatePathToFile(filename);
            // OpenText throws if the file is absent; callers can check FileExists first.
            using (System.IO.StreamReader sr = System.IO.File.OpenText(documentsPath))
            {
                string s = await sr.ReadToEndAsync();
                return s;
            }
        }

        public System.IO.StreamReader GetStreamReader(string filename)
        {
            string documentsPath = CreatePathToFile(filename);
            // The reader is returned open, so the caller owns it and has to dispose it.
            return System.IO.File.OpenText(documentsPath);
        }

        public void WriteFile()
        {
           
            string documentsPath = CreatePathToFile("shairi.xml");
            var serializer = new XmlSerializer(typeof(List<Shair>));
            using (System.IO.Stream stream =
                new System.IO.FileStream(documentsPath, System.IO.FileMode.Create))
            {
                // The whole list is written, and FileMode.Create replaces any earlier file.
                serializer.Serialize(stream, Constants.AllApprovedShairList);
                stream.Close();
            }
        }

        public void ReadFile()
        {
            // Any failure, such as a missing or malformed file, is swallowed. The shared list is
            // assigned only after a complete deserialize, so it stays as it was.
            try
            {
                string documentsPath = CreatePathToFile("shairi.xml");
                var serializer = new XmlSerializer(typeof(List<Shair>));
                using (System.IO.Stream stream =
                    new System.IO.FileStream(documentsPath, System.IO.FileMode.Open))
                {
                    Constants.AllApprovedShairList = (List<Shair>)serializer.Deserialize(stream);
                    stream.Close();
                }
            }
            catch (Exception)
            {
                
            }
        }

        public bool FileExists(string filename)
        {
            return System.IO.File.Exists(CreatePathToFile(filename));
        }

        string CreatePathToFile(string filename)
        {
            // get path to File
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            return System.IO.Path.Combine(documentsPath, filename);
        }
    }
}
