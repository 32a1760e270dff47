/*
 * Contract that turns a bare file name into a local file path string.
 */
namespace PoetryStandard.Interfaces
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
