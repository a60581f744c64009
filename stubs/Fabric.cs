// Stand-in for Fabric's Answers analytics (Fabric.Answers): prints each custom event. Not Fabric.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string name, Dictionary<string, object> attributes = null) =>
            Console.WriteLine("analytics: " + name + (attributes == null ? "" : " " + string.Join(", ", attributes.Select(a => a.Key + "=" + a.Value))));
    }
}
