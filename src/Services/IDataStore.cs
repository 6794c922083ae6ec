/*
 * Asynchronous store of T values keyed by string id; changes report success as a bool, and bulk
 * reads may force a refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PellaVik.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(string id);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
