using System.Collections.Generic;

namespace Dorlevel.Reporting.Engine.RDL.Common
{
    /// <summary>
    /// The values of a report's query parameters, by name.
    /// </summary>
    public class RCDataParameterCollection : Dictionary<string, object>
    {
    }
}
