namespace track.infrastructure.notifications
{
    /// <summary>
    /// SMTP server and sender identity, as stored in the Smtp* parameters. Timeout is in seconds.
    /// </summary>
    public class SmtpConfig
    {
        public string Server { get; set; }

        public int Port { get; set; }

        public bool Ssl { get; set; }

        public bool Relay { get; set; }

        public bool UseCredentials { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string Email { get; set; }

        public string Name { get; set; }

        public int Timeout { get; set; }

        public bool SendInHtml { get; set; }
    }
}
