// Stand-in for the Java runtime classes that the game's code was converted with (java.lang,
// java.io), the engine's UnityEngine.Color, and the framework's system forms (system.form).
using System;
using System.Threading;

namespace java.lang
{
    public interface JRunnable
    {
        void Run();
    }

    public class JThread
    {
        readonly Thread thread_;

        public JThread(JRunnable r) { thread_ = new Thread(r.Run) { IsBackground = true }; }

        public void Start() { thread_.Start(); }
    }

    public static class JSystem
    {
        public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }

    public static class JString
    {
        public static string ValueOf(int n) { return n.ToString(); }
    }

    /// <summary>Java's String methods, for "using static".</summary>
    public static class StringEx
    {
        public static int Length(string s) { return s == null ? 0 : s.Length; }

        /// <summary>Java's substring(begin, end).</summary>
        public static string SubstringJ(string s, int begin, int end) { return s.Substring(begin, end - begin); }
    }

    public class Exception : System.Exception
    {
        public void PrintStackTrace() { Console.Error.WriteLine(this); }
    }

    public class ThreadDeath : System.Exception { }
}

namespace java.io { }

namespace UnityEngine
{
    public struct Color { }
}

namespace system.form
{
    /// <summary>The net ranking: no ranking form is open, so every touch passes on.</summary>
    public class RankingForm
    {
        public static bool OnTouchEvent(bririlin.unity.surface.TouchEvent e) { return true; }
    }

    /// <summary>The on-screen keyboard form.</summary>
    public class KeyboardForm { }
}
