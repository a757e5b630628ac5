/*
 * Creates a new Log for each request, passing the optional output container through.
 */
namespace HxCommonLib.Log
{
    public class LogFactory : ILogFactory
    {
        public ILog GetLog(string name,ILogContainer logContainer = null)
        {
            return new Log(name,logContainer);
        }
    }
}
