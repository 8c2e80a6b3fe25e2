/*
 * MMotion is a component that lowers its remaining time by Time.deltaTime each Update, clamped at
 * zero, hands it to the callback and removes itself after the zero call. MDelay runs onEnd only on
 * that call: a 0.5 second delay at 0.2 second frames reports 0.3, 0.1, then 0 and fires. Setting
 * name on the component renames the host GameObject.
 */
using System;
using UnityEngine;

namespace Neon
{
    // Calls back each frame with the time left, the last call with 0f.
    public class MMotion : MonoBehaviour
    {
        private float remain;
        private Action<float> onUpdate;

        public static MMotion Begin(GameObject go, string name, float duration, Action<float> onUpdate)
        {
            MMotion motion = go.AddComponent<MMotion>();
            motion.name = name;
            motion.remain = duration;
            motion.onUpdate = onUpdate;
            return motion;
        }

        void Update()
        {
            remain = Math.Max(0f, remain - Time.deltaTime);
            onUpdate(remain);
            if (remain == 0f)
                Destroy(this);
        }
    }

    public static class MDelay
    {
        public static void Begin(GameObject go, float delay, Action onEnd)
        {
            MMotion.Begin(go, "MDelay", delay, (rt) =>
            {
                if (rt == 0f)
                    onEnd();
            });
        }
    }
}
