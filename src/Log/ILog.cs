/*
 * Contract for a named log that takes one message per Print call.
 */
namespace HxCommonLib.Log
{
    public interface ILog
    {
        void Print(string strMsg);
    }
}
