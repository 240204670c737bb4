// Stand-in for the third-party "HttpServer" library (C# WebServer): per-client sessions kept in
// memory under the "__tiny_sessid" cookie (the one 214's HttHelper sends). Only the members
// 214_NorvatecChatBachendServer calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace HttpServer.Sessions
{
    public interface IHttpSession
    {
        string Id { get; }
    }

    public interface IHttpSessionStore
    {
        IHttpSession Get(string id);
        /// <summary>Removes the sessions not used for ExpireTime (20 minutes).</summary>
        void Cleanup();
    }

    internal class MemorySession : IHttpSession
    {
        public MemorySession(string id)
        {
            Id = id;
            Accessed = DateTime.Now;
        }

        public string Id { get; }
        public DateTime Accessed { get; set; }
    }

    internal class MemorySessionStore : IHttpSessionStore
    {
        public const string CookieName = "__tiny_sessid";
        private readonly ConcurrentDictionary<string, MemorySession> _sessions = new ConcurrentDictionary<string, MemorySession>();

        public TimeSpan ExpireTime { get; set; } = TimeSpan.FromMinutes(20);

        public IHttpSession Get(string id)
        {
            MemorySession session = _sessions.GetOrAdd(string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id, key => new MemorySession(key));
            session.Accessed = DateTime.Now;
            return session;
        }

        public void Cleanup()
        {
            foreach (KeyValuePair<string, MemorySession> pair in _sessions)
                if (DateTime.Now - pair.Value.Accessed > ExpireTime)
                    _sessions.TryRemove(pair.Key, out _);
        }
    }
}
