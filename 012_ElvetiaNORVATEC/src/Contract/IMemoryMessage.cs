using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// Signature for IMemoryMessage.BeforeClear. Handlers must match these exact parameter types.
    /// </summary>
    public delegate void MessageClearedHandler(object message, MessageClearedArgs args);

    /// <summary>
    /// A keyed set of objects identified by Id. It is IDisposable, so whoever owns one should
    /// dispose it.
    /// </summary>
    public interface IMemoryMessage : IDisposable
    {
        /// <summary>
        /// Gets the unique ID of this collection.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the item for the specified key.
        /// </summary>
        object this[string name] { get; set; }

        /// <summary>
        /// Gets the timestamp of the last access of this collection.
        /// </summary>
        DateTime Accessed { get; set; }

        /// <summary>
        /// Gets the count of items in this collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Clears all items in the collection.
        /// </summary>
        void Clear();

        /// <summary>
        /// Clears all items in the collection.
        /// </summary>
        /// <param name="expires">if set to <c>true</c> and this message expires immediately</param>
        void Clear(bool expires);

        /// <summary>
        /// Occurs before the message is cleared.
        /// </summary>
        event MessageClearedHandler BeforeClear;

        /// <summary>
        /// Enumerates the names that can be used with the string indexer; Count should equal their
        /// number.
        /// </summary>
        IEnumerable<string> Keys { get; }
    }

    /// <summary>
    /// Holds IMemoryMessage instances by id. By its contract, Save throws for an expired message,
    /// so callers must be ready to handle that.
    /// </summary>
    public interface IMemoryMessageStore
    {
        /// <summary>
        /// Returns the message collection by using the session ID.
        /// </summary>
        IMemoryMessage this[string sessionId] { get; }

        /// <summary>
        /// Gets or sets the time after which cleaning up of un-used sessions
        /// will happen.
        /// </summary>
        int ExpireTime { get; set; }

        /// <summary>
        /// Creates a new session message.
        /// </summary>
        IMemoryMessage Create();

        /// <summary>
        /// Creates a new session message with the specified id.
        /// </summary>
        IMemoryMessage Create(string id);

        /// <summary>
        /// Returns a given session message for the specified session ID.
        /// </summary>
        IMemoryMessage Load(string messageId);

        /// <summary>
        /// Saves the session message if it is still valid. If it is expired 
        /// an exception is thrown.
        /// </summary>
        /// <param name="message">The message to save.</param>
        void Save(IMemoryMessage message);

        /// <summary>
        /// Internally adds a session to the storage that ise used.
        /// </summary>
        /// <param name="message">The message to add.</param>
        void AddUnused(IMemoryMessage message);

        /// <summary>
        /// Cleans up  unused sessions.
        /// </summary>
        void Cleanup();

        /// <summary>
        /// Removes a session message.
        /// </summary>
        /// <param name="messageId">Message to remove.</param>
        void Remove(string messageId);
    }

    /// <summary>
    /// Enum defines the possible result from the chat protocol handler
    /// </summary>
    public enum ChatMessageAction
    {
        /// <summary>
        /// No message box required
        /// </summary>
        None,

        /// <summary>
        /// Send user message to the other party
        /// </summary>
        Echo,

        /// <summary>
        /// Show a message and hold until the user click the OK button
        /// </summary>
        NotifyWithDialog,

        /// <summary>
        /// Show a message in a notification window
        /// </summary>
        NotificatioWindow,

        /// <summary>
        /// Show a message as a notification window for a user task
        /// </summary>
        Baloon
    }
}
