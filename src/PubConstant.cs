/*
 * Exposes the LogHelper from GetLogHelper as one static logger.
 */
using HxCommonLib.Log;

namespace HxCommonLib
{
    public static class PubConstant
    {
        public static readonly LogHelper Logger = LogHelper.GetLogHelper();
    }
}
