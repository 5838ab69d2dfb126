/*
 * Holds a movement's id, its date and its movement type as text.
 */
using System;

namespace Reporting
{
    public class MovementObject
    {
        public string id { set; get; }
        public DateTime date { set; get; }
        public string movementType { set; get; }
    }
}
