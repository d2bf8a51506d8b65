using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    /// <summary>
    /// The time zones of this machine; Id is what TimeZoneInfo.ConvertTimeBySystemTimeZoneId takes (the GmtTime settings).
    /// </summary>
    public class GmtTimeDto
    {
        public string Id { get; set; }
        public string Name { get; set; }

        public static List<GmtTimeDto> GetData()
        {
            var list = new List<GmtTimeDto>();
            foreach (var zone in TimeZoneInfo.GetSystemTimeZones())
            {
                list.Add(new GmtTimeDto { Id = zone.Id, Name = zone.DisplayName });
            }

            return list;
        }
    }
}
