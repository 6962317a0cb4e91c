// Working replacement for Thinksquirrel's CameraShake: Shake() jolts the camera for a moment, then puts it back.
using System.Collections;
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public int numberOfShakes = 2;
        public Vector3 shakeAmount = Vector3.one;
        public float distance = 0.1f;
        public float speed = 10f;
        public float decay = 0.2f;

        bool mShaking;

        public static void Shake()
        {
            CameraShake shake = (CameraShake)FindObjectOfType(typeof(CameraShake));
            if (shake == null && Camera.main != null)
            {
                shake = Camera.main.gameObject.AddComponent<CameraShake>();
            }
            if (shake != null && !shake.mShaking)
            {
                Camera cam = shake.GetComponent<Camera>();
                shake.StartCoroutine(shake.DoShake(cam != null ? cam.transform : Camera.main != null ? Camera.main.transform : shake.transform));
            }
        }

        IEnumerator DoShake(Transform t)
        {
            mShaking = true;
            Vector3 start = t.localPosition;
            float amount = distance;
            for (int i = 0; i < numberOfShakes; i++, amount *= 1f - decay)
            {
                Vector3 off = Vector3.Scale(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), shakeAmount) * amount;
                for (float f = 0f; f < 1f; f += Time.deltaTime * speed)
                {
                    t.localPosition = start + off * Mathf.Sin(f * Mathf.PI);
                    yield return null;
                }
            }
            t.localPosition = start;
            mShaking = false;
        }
    }
}
