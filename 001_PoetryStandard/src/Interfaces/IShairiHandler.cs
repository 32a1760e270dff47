using System.Collections.Generic;

namespace PoetryStandard.Interfaces
{
    /// <summary>
    /// Contract for poetry records: downloading approved and unapproved sets, submitting entries,
    /// liking, approving and deleting by object ID, uploading text, and reading or writing a CSV of
    /// Shair objects.
    /// </summary>
    public interface IShairiHandler
    {
        void DownloadPoetry();
        void DownloadPoetryNotApproved();
        void SubmitPoetry(string ObjectID, string sumbmittedBy, string poetName, string Poetry);
        void DeleteFile();

        void LikeIt(string ObjectID);
        void ApproveIt(string _ObjectID);
        void DeleteIt(string _ObjectID);
        void UploadDataToServer(string txt);
        List<Shair> ReadCSV();
        void WriteCSV();
        void SetMyID();
    }
}
