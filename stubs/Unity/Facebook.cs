// Stand-in for the Facebook SDK for Unity (Facebook.Unity), a sign-in service that is not rebuilt:
// it answers at once through the callbacks, signed in as the user that the setting FB_USER names,
// with an id of its own for that name. With FB_USER unset, sign-in and share come back cancelled.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public static class FB
    {
        private static string User => Environment.GetEnvironmentVariable("FB_USER");

        private class Result : ILoginResult, IGraphResult, IShareResult
        {
            public string Error => null;
            public bool Cancelled => string.IsNullOrEmpty(User);
            public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            callback(new Result());
        }

        // Answers "/me?fields=id,name" for the signed-in user.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Result result = new Result();
            if (!result.Cancelled)
            {
                result.ResultDictionary["id"] = BitConverter.ToUInt32(SHA256.HashData(Encoding.UTF8.GetBytes(User))).ToString();
                result.ResultDictionary["name"] = User;
            }
            callback(result);
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Result result = new Result();
            if (!result.Cancelled)
            {
                Console.WriteLine(User + " shares " + contentURL + " on Facebook");
            }
            callback?.Invoke(result);
        }
    }
}
