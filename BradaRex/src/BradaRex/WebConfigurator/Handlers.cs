/*
 * Declares callback signatures for configuration updates and command requests.
 */
using System;

namespace BradaRex.WebConfigurator
{
    public delegate void ConfigUpdatedHandler(string path, Type type, object value);
    /// <summary>
    /// A handler can return output by assigning the ref result parameter.
    /// </summary>
    public delegate void CommandRequestHandler(string command, string[] args, ref string result);
}
