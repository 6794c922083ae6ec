/*
 * Keeps Item objects in an in-memory list seeded with six sample entries. Each entry gets a fresh
 * Guid string as its Id at construction, so the ids differ on every run. Each async method works
 * synchronously and returns a completed task, and the add, update and delete methods always report
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PellaVik.Models;

namespace PellaVik.Services
{
    public class MockDataStore : IDataStore<Item>
    {
        readonly List<Item> items;

        public MockDataStore()
        {
            items = new List<Item>()
            {
                new Item { Id = Guid.NewGuid().ToString(), Text = "First item", Description="This is an item description." },
                new Item { Id = Guid.NewGuid().ToString(), Text = "Second item", Description="This is an item description." },
                new Item { Id = Guid.NewGuid().ToString(), Text = "Third item", Description="This is an item description." },
                new Item { Id = Guid.NewGuid().ToString(), Text = "Fourth item", Description="This is an item description." },
                new Item { Id = Guid.NewGuid().ToString(), Text = "Fifth item", Description="This is an item description." },
                new Item { Id = Guid.NewGuid().ToString(), Text = "Sixth item", Description="This is an item description." }
            };
        }

        public async Task<bool> AddItemAsync(Item item)
        {
            items.Add(item);

            return await Task.FromResult(true);
        }

        public async Task<bool> UpdateItemAsync(Item item)
        {
            // With no match, oldItem is null, Remove changes nothing unless a null entry was
            // added, and the item is still appended, so updating an unknown Id acts as an add. A
            // match is removed and its replacement goes to the end, which changes the list order.
            var oldItem = items.Where((Item arg) => arg.Id == item.Id).FirstOrDefault();
            items.Remove(oldItem);
            items.Add(item);

            return await Task.FromResult(true);
        }

        public async Task<bool> DeleteItemAsync(string id)
        {
            // An unknown id leaves the list unchanged but still returns true; with duplicate Ids,
            // only the first match is removed.
            var oldItem = items.Where((Item arg) => arg.Id == id).FirstOrDefault();
            items.Remove(oldItem);

            return await Task.FromResult(true);
        }

        public async Task<Item> GetItemAsync(string id)
        {
            // Returns null when no item matches.
            return await Task.FromResult(items.FirstOrDefault(s => s.Id == id));
        }

        public async Task<IEnumerable<Item>> GetItemsAsync(bool forceRefresh = false)
        {
            // Returns the live list itself, so later adds, updates and deletes show through the
            // returned reference.
            return await Task.FromResult(items);
        }
    }
}
