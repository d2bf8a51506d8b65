using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public partial class UniversalLogInfoDto
    {

    }
}
