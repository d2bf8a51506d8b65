/*
 * Tracks one employee's connection. ConnectedAt defaults to the UTC creation time and IsOnline to
 * true, while the connection and client ids may be null.
 */
using System;

namespace track.application.Models
{
    public class UserConnection
    {
        public Guid IdEmployee { get; set; }
        public string? ConnectionId { get; set; }
        public string? ClientId { get; set; }
        public DateTime ConnectedAt { get; set; } = DateTime.UtcNow;
        public bool IsOnline { get; set; } = true;
    }
}
