/*
 * Groups four named string values for networking code; they are static fields, not constants, so
 * their values are read at run time.
 */
namespace Dazzle.BaseClassLibrary.Net
{
    public static class HttpConstant
    {
        public static string transactionId = "Obrotro-TransactionId";
        public static string IsCloudStore = "IsCloudStore";
        public static string Title = "Title";
        public static string CtxsDeviceId = "CtxsDeviceId";
    }
}
