/*
 * Implements INotifica with an Id and a Data date that each subclass inherits.
 */
using System;

namespace X1V1
{
    public class NotificaBase : INotifica
    {
        public string Id { get; set; }

        public DateTime Data { get; set; }
    }
}
