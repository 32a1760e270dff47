/*
 * Contract for text storage by file name: async save and load, existence checks, a stream reader,
 * and parameterless read and write calls.
 */
using System.IO;
using System.Threading.Tasks;

namespace PoetryStandard.Interfaces
{
    public interface ISaveAndLoad
    {

        Task SaveTextAsync(string filename, string text);
        Task<string> LoadTextAsync(string filename);
        StreamReader GetStreamReader(string filename);
        bool FileExists(string filename);
        void WriteFile();
        void ReadFile();
    }
}
