/*
 * Holds the settings of one command: a description, wait and show flags, parameter names and a
 * required count, and rejects repeated parameter names.
 */
using System;
using System.Linq;

namespace BradaRex.WebConfigurator
{
    public class CommandData
    {
        public string Description { get; set; }
        public int RequiredParameters { get; private set; }
        public string[] ParameterNames { get; private set; }
        public bool WaitForReturn { get; private set; }
        public bool ShowResult { get; private set; }

        public CommandData(string description, bool wait = false, bool show = false, string[] param = null, int required = -1)
        {
            // Only a repeated name throws, e.g. {"a","b","a"} gives 2 distinct of 3; a null array
            // skips the check.
            if (param != null && param.Distinct().Count() < param.Length)
            {
                throw new ArgumentException("Parameter name should be unique.", "param");
            }
            Description = description;
            WaitForReturn = wait;
            ShowResult = show;
            ParameterNames = param;
            RequiredParameters = required;
        }
    }
}
