/*
 * Stores Shair records in a SQLite file through one async connection held for the object's
 * lifetime. The constructor creates the table synchronously. After that, every method returns the
 * library's task without awaiting it, so callers await the result themselves.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PoetryStandard.PublicClasses;
using SQLite;

namespace PoetryStandard.PublicClasses
{
    public class PoetryDatabase
    {
        readonly SQLiteAsyncConnection database;

        public PoetryDatabase(string dbPath)
        {
            database = new SQLiteAsyncConnection(dbPath);
            // Wait blocks the calling thread until the table exists, so the first query issued
            // after construction cannot reach a missing table.
            database.CreateTableAsync<Shair>().Wait();
        }

        public Task<List<Shair>> GetItemsAsync()
        {
            return database.Table<Shair>().ToListAsync();
        }
        
        public Task<Shair> GetItemAsync(int id)
        {
            // Looks up by MyID, not ID, and returns null when no row matches.
            return database.Table<Shair>().Where(i => i.MyID == id).FirstOrDefaultAsync();
        }
        
        public Task<int> InsertShairAsync(Shair item)
        {
            return database.InsertAsync(item);
        }
        public Task<int> InsertShairsAsync(List<Shair> items)
        {
            // Passing true runs all the inserts in one transaction, so a failure part way through
            // leaves none of the batch written.
            return database.InsertAllAsync(items,true);
        }
        public Task<int> SaveItemAsync(Shair item)
        {
            // ID 0 marks an item that has never been saved: a nonzero ID means update and zero
            // means insert.
            if (item.ID != 0)
            {
                return database.UpdateAsync(item);
            }
            else
            {
                return database.InsertAsync(item);
            }
        }

        public Task<int> DeleteItemAsync(Shair item)
        {
            return database.DeleteAsync(item);
        }
    }
}
