using System;
using System.Collections.Generic;
using track.resources.Resources.Localization;

namespace track.domain.Entities
{
    /// <summary>
    /// The role of a device in an authentication path (AuthenticationPathDevices.deviceType): 0 the entrance reader (counted for who is inside), 1 the exit reader.
    /// </summary>
    public class AuthenticationPathDeviceTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public static List<AuthenticationPathDeviceTypeDto> GetData()
        {
            return new List<AuthenticationPathDeviceTypeDto>
            {
                new AuthenticationPathDeviceTypeDto { Id = 0, Name = Resx.Entry },
                new AuthenticationPathDeviceTypeDto { Id = 1, Name = Resx.Exit }
            };
        }
    }
}
