/*
 * Hands out a named log, with an optional container for its output.
 */
namespace HxCommonLib.Log
{
    public interface ILogFactory
    {
        ILog GetLog(string name, ILogContainer logContainer = null);
    }
}
