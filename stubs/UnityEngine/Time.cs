// Stand-in for UnityEngine's Time: a fixed 1/60 s frame step, scaled by timeScale (plain, in-process).
namespace UnityEngine
{
    public static class Time
    {
        internal const float k_FrameStep = 1f / 60f;
        internal static double s_Time, s_Unscaled, s_FixedTime;
        internal static float s_Delta, s_Scale = 1f;
        internal static bool s_InFixed;

        /// <summary>Scaled time; inside FixedUpdate the time of the fixed step.</summary>
        public static float time => (float)(s_InFixed ? s_FixedTime : s_Time);
        /// <summary>Scaled frame time; inside FixedUpdate it is fixedDeltaTime.</summary>
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
        public static float unscaledDeltaTime => frameCount > 0 ? k_FrameStep : 0f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeScale { get => s_Scale; set => s_Scale = value < 0f ? 0f : value; }

        internal static void BeginFrame()
        {
            frameCount++;
            s_Delta = k_FrameStep * s_Scale;
            s_Unscaled += k_FrameStep;
            s_Time += s_Delta;
        }

        internal static void Reset()
        {
            s_Time = s_Unscaled = s_FixedTime = s_Delta = 0f;
            s_Scale = 1f;
            s_InFixed = false;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
