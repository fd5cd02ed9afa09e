/*
 * Each public method gets its connection from GetConnection first, so table creation always comes
 * before the query, and each returns the count or row that sqlite-net gives.
 */
using System.Threading.Tasks;
using SQLite;
using Xamarin.Forms;

namespace QUABETO.Beneficiary
{
    /// <summary>
    /// The local store of the signed-in user, on the platform's connection; the table is created
    /// on first use.
    /// </summary>
    public class LoginData
    {
        private async Task<SQLiteAsyncConnection> GetConnection()
        {
            SQLiteAsyncConnection conn = DependencyService.Get<IUtil>().GetAsyncConnection();
            await conn.CreateTableAsync<SignedIn>();
            return conn;
        }

        public async Task<int> SaveItem(SignedIn item)
        {
            // ID is the primary key, so saving a record whose ID is already stored overwrites that
            // row instead of adding a second one.
            return await (await GetConnection()).InsertOrReplaceAsync(item);
        }

        public async Task<int> UpdateItem(SignedIn item)
        {
            // Returns the number of rows changed, so 0 when no stored row has this ID.
            return await (await GetConnection()).UpdateAsync(item);
        }

        public async Task<SignedIn> GetItem()
        {
            // With no row stored this gives null, which callers must handle.
            return await (await GetConnection()).Table<SignedIn>().FirstOrDefaultAsync();
        }

        public async Task<int> DeleteAllItem()
        {
            return await (await GetConnection()).DeleteAllAsync<SignedIn>();
        }
    }
}
