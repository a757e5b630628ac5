/*
 * Takes log lines that are already formatted and shows them.
 */
namespace HxCommonLib.Log
{
    public interface ILogContainer
    {
        void ShowLog(string log);
    }
}
