// Replacement for the iTween tweening library, doing the real work for what the game calls:
// ValueTo with "from", "to", "time" (scaled seconds), "easetype" and "onupdate". Each frame the
// target gets onupdate with the eased value; the last one is exactly "to".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutCubic, easeOutCubic }

    float m_fFrom;
    float m_fTo;
    float m_fTime;
    float m_fElapsed;
    EaseType m_eEase;
    string m_sOnUpdate;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_fFrom = Convert.ToSingle(args["from"]);
        tween.m_fTo = Convert.ToSingle(args["to"]);
        tween.m_fTime = Convert.ToSingle(args["time"]);
        tween.m_eEase = (EaseType)args["easetype"];
        tween.m_sOnUpdate = (string)args["onupdate"];
    }

    void Update()
    {
        m_fElapsed += Time.deltaTime;
        float t = m_fTime > 0f ? Math.Min(m_fElapsed / m_fTime, 1f) : 1f;
        gameObject.SendMessage(m_sOnUpdate, t >= 1f ? m_fTo : m_fFrom + (m_fTo - m_fFrom) * Ease(t));
        if (t >= 1f)
            Destroy(this);
    }

    float Ease(float t)
    {
        if (m_eEase == EaseType.easeOutCubic)
            return 1f - (1f - t) * (1f - t) * (1f - t);
        return t < 0.5f ? 4f * t * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) * (2f - 2f * t) / 2f;
    }
}
