/*
 * Implements IShairiHandler for Android as a Forms dependency service, moving poem ("Shair")
 * records between a Parse server, the shared static lists in Constants, the app database and a
 * delimited file in the documents folder. The constructor configures the Parse client, which every
 * server call below relies on. DownloadPoetry fills Constants.AllApprovedShairList, which SaveinDB
 * and WriteCSV then read, so those two only see data after a download. Upload, submit, like,
 * delete and approve write to the server, and ReadCSV reads the file back into a shuffled list.
 */
using Parse;
using PoetryStandard.PublicClasses;
using PoetryStandard.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using System.Net.Http;

[assembly: Xamarin.Forms.Dependency(typeof(PoetryStandard.Droid.ShairiHandler))]

namespace PoetryStandard.Droid
{
    public class ShairiHandler : IShairiHandler
    {
        int id = 0;

        /// <summary>
        /// UploadDataToServer picks one of these at random for ChoiceOf; Next(0, Names.Length)
        /// gives an index from 0 to 22.
        /// </summary>
        private string[] Names  = { "Reader 01", "Reader 02", "Reader 03", "Reader 04", "Reader 05", "Reader 06", "Reader 07", "Reader 08", "Reader 09", "Reader 10", "Reader 11", "Reader 12", "Reader 13", "Reader 14", "Reader 15", "Reader 16", "Reader 17", "Reader 18", "Reader 19", "Reader 20", "Reader 21", "Reader 22","Reader 23" };
        public  ShairiHandler()
        {
            // Runs for each new instance, so the Parse client is configured before any query or
            // save below.
            ParseClient.Initialize(new ParseClient.Configuration
            {
                ApplicationId = PublicClasses.Constants.Back4AppApplicationID,
                WindowsKey = PublicClasses.Constants.Back4AppDotNetKey,
                Server = PublicClasses.Constants.Server
            });
        }
   
       
        public async void UploadDataToServer(string txt)
        {
            List<ParseObject> ParseObjectList = new List<ParseObject>();
            string[] shairTexts = txt.Split(new []{"~~~newShair~~~"}, StringSplitOptions.None);
            // Incremented only when an object is added, so saved MyID values run 0, 1, 2 without
            // gaps even when blocks are skipped.
            int ids = 0;
            foreach (var two_lines in shairTexts)
            {
                try
                {
                    // Trim strips the newlines around the separator; a block with fewer than two
                    // lines throws on lines[1] and the outer catch skips it.
                    string[] lines = two_lines.Trim().Split(new[] { "\n" }, StringSplitOptions.None);
                    string complete_line_Urdu = lines[1];
                    string complete_line_Roman = lines[0];

                    string[] line_splited_by_Roman = SplitLineByDash(complete_line_Roman);
                    string[] line_splited_by_Urdu = SplitLineByDash(complete_line_Urdu);


                    ParseObject shairObject = new ParseObject("Shair");

                    // A line with fewer than six dash fields throws here, and continue skips the
                    // block before it is added or counted.
                    try
                    {
                        shairObject["MyID"] = ids;
                        shairObject["IsApproved"] = true;
                        shairObject["Shairi"] = line_splited_by_Urdu[2].Trim() + "*" + line_splited_by_Urdu[3].Trim();
                        shairObject["ShairiRoman"] = line_splited_by_Roman[2].Trim() + "*" + line_splited_by_Roman[3].Trim();
                        shairObject["ChoiceOf"] = Names[new Random().Next(0, Names.Length)];
                        shairObject["ChoiceOfRoman"] = string.Empty;
                        shairObject["PoetName"] = line_splited_by_Urdu[4].Trim();
                        shairObject["PoetNameRoman"] = line_splited_by_Roman[4].Trim();
                        shairObject["TAG"] = line_splited_by_Urdu[5].Trim();
                        shairObject["TAGRoman"] = line_splited_by_Roman[5].Replace(" Shayari", "").Trim();
                        shairObject["Source"] = "Rekhta";
                        // The like count is random from 100 to 799, since the upper bound is
                        // exclusive.
                        shairObject["Likes"] = new Random().Next(100, 800);
                    }
                    catch (Exception ex) { continue; }

                    ParseObjectList.Add(shairObject);
                    ids++;
                }
                catch (Exception ex) { }
            }

            try
            {
                // One save call covers the whole list; on failure the error message is shown as a
                // short toast.
                await ParseExtensions.SaveAllAsync(ParseObjectList);
            }
            catch (Exception ex) { DependencyService.Get<IToast>().ShowShortToast(ex.Message); }
        }

        public void SetMyID()
        {
        }


        void ContinuationAction(IEnumerable<ParseObject> obj) { }
        /// <summary>
        /// Fetches up to 6000 approved records, maps each into a Shair, replaces
        /// Constants.AllApprovedShairList, then stores that list in the database.
        /// </summary>
        public async void  DownloadPoetry()
        {

            //This is For Parse

            ParseQuery<ParseObject> query = ParseObject.GetQuery("Shair").WhereEqualTo("IsApproved", true).Limit(6000);
            var task = query.FindAsync().ContinueWith(t =>
            {
                // Only a successful query touches the shared list, so on failure the previous
                // contents stay.
                if (!t.IsFaulted && t.IsCompleted)
                {
                    List<ParseObject> bArray = t.Result.ToList();
                    PublicClasses.Constants.AllApprovedShairList.Clear();
                    // Missing keys fall back to 0, null or false; numbers and booleans are parsed
                    // from their string form.
                    PublicClasses.Constants.AllApprovedShairList = bArray.ConvertAll(x => new Shair()
                    {
                        ObjectID = x.ObjectId,
                        MyID = x.ContainsKey("MyID") ? int.Parse(x["MyID"].ToString()) : 0,
                        TAG = x.ContainsKey("TAG") ? x["TAG"].ToString() : null,
                        PoetName = x.ContainsKey("PoetName") ? x["PoetName"].ToString() : null,
                        PoetNameRoman = x.ContainsKey("PoetNameRoman") ? x["PoetNameRoman"].ToString() : null,
                        ChoiceOf = x.ContainsKey("ChoiceOf") ? x["ChoiceOf"].ToString() : null,
                        ChoiceOfRoman = x.ContainsKey("ChoiceOfRoman") ? x["ChoiceOfRoman"].ToString() : null,
                        Shairi = x.ContainsKey("Shairi") ? x["Shairi"].ToString() : null,
                        ShairiRoman = x.ContainsKey("ShairiRoman") ? x["ShairiRoman"].ToString() : null,
                        Likes = x.ContainsKey("Likes") ? int.Parse(x["Likes"].ToString()) : 0,
                        ISApproved = x.ContainsKey("IsApproved") ? bool.Parse(x["IsApproved"].ToString()) : false,
                    });
                }
            });

            // Blocks the calling thread until the query and the mapping above finish, so the steps
            // below see the new list.
            task.Wait();




            try
            {
                Constants.NotApproved = Constants.AllApprovedShairList.Where(x=>x.ISApproved==false).ToList();
            }
            catch (Exception ex)
            {

            }

            try
            {
                SaveinDB();
            }
            catch (Exception ex)

            {
            }
        }

        /// <summary>
        /// Blocking fetch of up to 1000 unapproved records into Constants.NotApproved, which is
        /// cleared first and filled through ParseObjectToShairConverter.
        /// </summary>
        public void DownloadPoetryNotApproved()
        {
            //This is For Parse

            ParseQuery<ParseObject> query = ParseObject.GetQuery("Shair").WhereEqualTo("IsApproved", false).Limit(1000);
            var task = query.FindAsync().ContinueWith(t =>
            {
                if (!t.IsFaulted && t.IsCompleted)
                {
                    List<ParseObject> bArray = t.Result.ToList();
                    PublicClasses.Constants.NotApproved.Clear();
                    foreach (ParseObject obj in bArray)
                    {
                        Constants.NotApproved.Add(ParseObjectToShairConverter(obj));
                    }
                }
            });

            task.Wait();
        }

        /// <summary>
        /// Each field is read in its own try because the ParseObject indexer throws for a missing
        /// key, so one absent field gets its default without affecting the rest.
        /// </summary>
        Shair ParseObjectToShairConverter(ParseObject obj)
        {

            Shair shair = new Shair();

          
            try
            {
                shair.ObjectID = obj.ObjectId;
            }
            catch (Exception ex) { shair.ObjectID = ""; }

            try
            {
                shair.MyID = int.Parse(obj["MyID"].ToString());
            }
            catch (Exception ex)
            {
                shair.MyID = 0;
            }

            try
            {
                shair.TAG = obj["TAG"].ToString();
            }
            catch (Exception ex)
            {
                // A missing TAG gets a fixed Urdu tag, just as a missing TAGRoman gets "General".
                shair.TAG = "متفرق";
            }

            try
            {
                shair.TAGRoman = obj["TAGRoman"].ToString();
            }
            catch (Exception ex)
            {
                shair.TAGRoman = "General";
            }

            try
            {
                shair.PoetName = obj["PoetName"].ToString();
            }
            catch (Exception ex)
            {

                shair.PoetName = Constants.NaMaloom;
            }

            try
            {
                shair.PoetNameRoman = obj["PoetNameRoman"].ToString();
            }
            catch (Exception ex)
            {

                shair.PoetNameRoman = Constants.NaMaloomRoman;
            }

            try
            {
                shair.ChoiceOf = obj["ChoiceOf"].ToString();
            }
            catch (Exception ex)
            {

                shair.ChoiceOf = Constants.NaMaloom;
            }

            try
            {
                shair.ChoiceOfRoman = obj["ChoiceOfRoman"].ToString();
            }
            catch (Exception ex)
            {

                shair.ChoiceOfRoman = Constants.NaMaloomRoman;
            }

            try
            {
                shair.Shairi = obj["Shairi"].ToString();
            }
            catch (Exception ex)
            {

                // A missing Shairi gets Constants.DummyShairiString, the value ReadCSV uses to
                // drop records.
                shair.Shairi = Constants.DummyShairiString;
            }


            try
            {
                shair.ShairiRoman = obj["ShairiRoman"].ToString();
            }
            catch (Exception ex)
            {

                shair.ShairiRoman = Constants.DummyShairiString;
            }

            try
            {
                shair.Likes = int.Parse(obj["Likes"].ToString());
            }
            catch (Exception ex)
            {

                shair.Likes = 0;
            }


            try
            {
                shair.ISApproved = bool.Parse(obj["IsApproved"].ToString());
            }
            catch (Exception ex)
            {

                shair.Likes = 0;
            }

            return shair;
        }


        /// <summary>
        /// Sends a record marked unapproved, with zero likes and a MyID one above the current
        /// record count. With a non-empty ObjectID the object carries that ID, so the save targets
        /// that existing record. The save is not awaited, so this returns before the server
        /// answers.
        /// </summary>
        public void SubmitPoetry(string ObjectID,string ChoiceOf, string poetName, string Shairi)
        {
            try
            {

                ParseObject shairObject = new ParseObject("Shair");
                shairObject["PoetName"] = poetName;
                shairObject["ChoiceOf"] = ChoiceOf;
                shairObject["Shairi"] = Shairi;
                shairObject["IsApproved"] = false;
                shairObject["Likes"] = 0;
				// GetMaxID blocks on a count query; with 250 records the new MyID is 251.
				shairObject["MyID"] = GetMaxID() + 1;
				if(ObjectID!="")
				{
					shairObject.ObjectId = ObjectID;
				}
                shairObject.SaveAsync();

            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Fetches the record by objectId and writes back its Likes plus one, e.g. 41 becomes 42.
        /// The continuation runs after this method returns, so the try only guards starting the
        /// query.
        /// </summary>
        public void LikeIt(string _ObjectID)
        {
            try
            {

                ParseQuery<ParseObject> query = ParseObject.GetQuery("Shair").WhereEqualTo("objectId", _ObjectID);

                var task = query.FindAsync().ContinueWith(t =>
                {
                    if (!t.IsFaulted && t.IsCompleted)
                    {
                        List<ParseObject> bArray = t.Result.ToList();
                        var bShairi = bArray[0];
                        bShairi["Likes"] = 1 + int.Parse(bShairi["Likes"].ToString());
                        bShairi.SaveAsync();
                    }
                });
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Uses the same lookup as LikeIt, then deletes the first match; this returns before the
        /// delete runs.
        /// </summary>
        public void DeleteIt(string _ObjectID)
        {
            try
            {

                ParseQuery<ParseObject> query = ParseObject.GetQuery("Shair").WhereEqualTo("objectId", _ObjectID);
                var task = query.FindAsync().ContinueWith(t =>
                {
                    if (!t.IsFaulted && t.IsCompleted)
                    {
                        List<ParseObject> bArray = t.Result.ToList();
                        var bShairi = bArray[0];
                        bShairi.DeleteAsync();
                    }
                });
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Marks the record approved and gives it a MyID one above the approved count, measured
        /// before this save; 120 approved records give 121.
        /// </summary>
        public void ApproveIt(string _ObjectID)
        {
            try
            {

                ParseQuery<ParseObject> query = ParseObject.GetQuery("Shair").WhereEqualTo("objectId", _ObjectID);
                var task = query.FindAsync().ContinueWith(t =>
                {
                    if (!t.IsFaulted && t.IsCompleted)
                    {
                        List<ParseObject> bArray = t.Result.ToList();
                        var bShairi = bArray[0];
                        bShairi["IsApproved"] = true;
						bShairi["MyID"] = GetMaxIDOfApproved() + 1;
                        bShairi.SaveAsync();
                    }
                });
            }
            catch (Exception ex) { }
        }



        /// <summary>
        /// Inserts the whole shared approved list into the app database; DownloadPoetry does not
        /// await this, so the insert can finish after that method returns.
        /// </summary>
        public async void SaveinDB()
        {
            try
            {
                await App.Database.InsertShairsAsync(Constants.AllApprovedShairList);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Writes each record as ten fields, each followed by '%', then '^', e.g.
        /// "id%poet%...%tagRoman%^". A record that throws while its line is built, such as one with
        /// a null TAG, is left out. The new text replaces any earlier file.
        /// </summary>
        public async void WriteCSV()
        {
            string FileText = "";
            List<Shair> shairi = PublicClasses.Constants.AllApprovedShairList;

            for (int i = 0; i < shairi.Count; i++)
            {
                try
                {
                    string line = shairi[i].ObjectID + "%" +
                                  shairi[i].PoetName + "%" +
                                  shairi[i].PoetNameRoman + "%" +
                                  shairi[i].Shairi + "%" +
                                  shairi[i].ShairiRoman + "%" +
                                  shairi[i].ChoiceOf + "%" +
                                  shairi[i].Likes.ToString() + "%" +
                                  shairi[i].MyID.ToString() + "%" +
                                  shairi[i].TAG.ToString() + "%" +
                                  shairi[i].TAGRoman.ToString() + "%" +
                                  "^";

                    FileText += line;
                }
                catch (Exception ex) { }
            }

            string newPath = CreatePathToFile("shairi.csv");

            File.Delete(newPath);
            File.WriteAllText(newPath, FileText);


        }

        /// <summary>
        /// Removes the same file that WriteCSV writes and ReadCSV reads.
        /// </summary>
        public void DeleteFile()
        {
            string newPath = CreatePathToFile("shairi.csv");
            File.Delete(newPath);
        }

        /// <summary>
        /// Returns an empty list when the file does not exist. Otherwise each '^' record is split
        /// on '%' and read by position, and any field that is missing or does not parse gets a
        /// default.
        /// </summary>
        public List<Shair> ReadCSV()
        {
            List<Shair> shair = new List<Shair>();

            string newPath = CreatePathToFile("shairi.csv");

            if (!File.Exists(newPath))
            {
                return shair;
            }

            string FileText = File.ReadAllText(CreatePathToFile("shairi.csv")).Trim();

            // The text ends in '^', so the last entry is empty; it has no Shairi field, gets the
            // dummy text and is dropped by the check below.
            string[] lines = FileText.Split('^');

            for (int i = 0; i < lines.Length; i++)
            {
                var myparts = lines[i].Split('%');
                Shair shairi = new Shair();

                try
                {
                    shairi.ObjectID = myparts[0];
                }
                catch (Exception ex) { shairi.ObjectID = ""; }

                try
                {
                    shairi.PoetName = myparts[1];
                }
                catch (Exception ex) { shairi.PoetName = ""; }

                try
                {
                    shairi.PoetNameRoman = myparts[2];
                }
                catch (Exception ex) { shairi.PoetName = ""; }

                try
                {
                    shairi.Shairi = myparts[3];
                }
                catch (Exception ex) { shairi.Shairi = Constants.DummyShairiString; }


                try
                {
                    shairi.ShairiRoman = myparts[4];
                }
                catch (Exception ex) { shairi.Shairi = Constants.DummyShairiString; }


                try
                {
                    shairi.ChoiceOf = myparts[5];
                }
                catch (Exception ex) { shairi.ChoiceOf = ""; }

                try
                {
                    shairi.Likes = int.Parse(myparts[6]);
                }
                catch (Exception ex) { shairi.Likes = 0; }

                try
                {
                    shairi.MyID = int.Parse(myparts[7]);
                }
                catch (Exception ex) { shairi.MyID = 0; }

                try
                {
                    shairi.TAG = myparts[8];
                }
                catch (Exception ex) { shairi.TAGRoman = "متفرق"; }

                try
                {
                    shairi.TAGRoman = myparts[9];
                }
                catch (Exception ex) { shairi.TAGRoman = "General"; }



                // Records whose Shairi is the dummy text are not returned.
                if (shairi.Shairi != Constants.DummyShairiString)
                {
                    shair.Add(shairi);
                }
            }

            // Ordering by a fresh Guid per item shuffles the list into a random order on each
            // call.
            shair = shair.OrderBy(a => Guid.NewGuid()).ToList();

            return shair;
        }

        /// <summary>
        /// Both file methods resolve "shairi.csv" through this, so they share one path.
        /// </summary>
        private String CreatePathToFile(string filename)
        {
            string path1 = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            return System.IO.Path.Combine(path1, filename);
        }
		

		/// <summary>
		/// Returns the count of Shair records, which SubmitPoetry uses as the base for new MyID
		/// values, and blocks until the count arrives.
		/// </summary>
		public int GetMaxID()
		{

			ParseQuery<ParseObject> query = ParseObject.GetQuery("Shair");
			var task = query.CountAsync();
			task.Wait();
			return task.Result;
		}

		/// <summary>
		/// Counts only approved records and blocks like GetMaxID; ApproveIt builds MyID from it.
		/// </summary>
		public int GetMaxIDOfApproved()
		{

			ParseQuery<ParseObject> query = ParseObject.GetQuery("Shair").WhereEqualTo("IsApproved",true);
			var task = query.CountAsync();
			task.Wait();
			return task.Result;
		}

        /// <summary>
        /// None keeps empty parts, so field positions stay fixed: "a~~~dash~~~~~~dash~~~c" gives
        /// "a", "" and "c".
        /// </summary>
        private string[] SplitLineByDash(string Line)
        {
            return Line.Split(new[] { "~~~dash~~~" }, StringSplitOptions.None);
        }
    }
}
