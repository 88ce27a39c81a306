/*
 * Exception whose only content is the description passed in as its message.
 */
using System;

namespace ClipperLib
{
    class ClipperException : System.Exception
    {
        public ClipperException(string description) : base(description) { }
    }
}
