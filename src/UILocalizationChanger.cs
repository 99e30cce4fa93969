/*
 * Keeps a set of NGUI labels in the current language's font and text, and gives them a drop
 * shadow. Start subscribes to LocalizationManager.OnChangedLanguage, then applies font, text and
 * shadow in that order. OnDestroy removes the handler. uiLabels and localeKeys are parallel arrays
 * paired by index. The shadow is set only once, in Start, while font and text are applied again on
 * each successful language change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UILocalizationChanger : MonoBehaviour
{
    public UILabel[] uiLabels;
    public string[] localeKeys;

    public UILabel[] uiLabelsForFontChange;
    public UILabel[] exceptCommonEffect;
    public float fontShadowDistanceRatioWithFontSize1 = 0.04f;
    public Color fontShadowColor = Color.black;

    void Start()
    {
        LocalizationManager.OnChangedLanguage += OnChangedLanguage;
        ChangeFont();
        LocalizeUI();
        SetCommonEffect();
    }

    void OnDestroy()
    {
        LocalizationManager.OnChangedLanguage -= OnChangedLanguage;
    }

    /// <summary>
    /// Reapplies font and text but not the shadow.
    /// </summary>
    void OnShowUIStarted()
    {
        ChangeFont();
        LocalizeUI();
    }

    /// <summary>
    /// When the change fails, the labels keep their previous font and text.
    /// </summary>
    void OnChangedLanguage(bool success)
    {
        if (success)
        {
            ChangeFont();
            LocalizeUI();
        }
    }

    public void ChangeFont()
    {
        for (int i = 0; i < uiLabelsForFontChange.Length; ++i)
        {
            if (uiLabelsForFontChange[i] != null)
            {
                // Both label arrays receive the same NowFont from the manager.
                uiLabelsForFontChange[i].trueTypeFont = LocalizationManager.Instance.NowFont;
            }
        }

        for (int i = 0; i < uiLabels.Length; ++i)
        {
            if (uiLabels[i] != null)
            {
                uiLabels[i].trueTypeFont = LocalizationManager.Instance.NowFont;
            }
        }
    }

    public void LocalizeUI()
    {
        if (uiLabels == null || localeKeys == null)
            return;

        // The loop stops at the shorter array, so labels without a matching key keep their current
        // text.
        for (int i = 0; i < uiLabels.Length && i < localeKeys.Length; ++i)
        {
            if (uiLabels[i] != null)
                uiLabels[i].text = LocalizationManager.Instance.Locale(localeKeys[i]);
        }
    }

    private void SetCommonEffect()
    {
        // Exclusions are collected first so that both label arrays can be checked against the same
        // list.
        List<UILabel> exceptList = new List<UILabel>();
        for (int i = 0; i < exceptCommonEffect.Length; ++i)
        {
            if (exceptCommonEffect[i] != null)
                exceptList.Add(exceptCommonEffect[i]);
        }

        for (int i = 0; i < uiLabelsForFontChange.Length; ++i)
        {
            if (uiLabelsForFontChange[i] != null && !exceptList.Contains(uiLabelsForFontChange[i]))
            {
                uiLabelsForFontChange[i].effectStyle = UILabel.Effect.Shadow;
                uiLabelsForFontChange[i].effectColor = fontShadowColor;
                // The offset grows with font size. For example, fontSize 30 times 0.04 gives a
                // shadow of 1.2 on each axis.
                uiLabelsForFontChange[i].effectDistance = Vector2.one * (uiLabelsForFontChange[i].fontSize * fontShadowDistanceRatioWithFontSize1);
            }
        }

        for (int i = 0; i < uiLabels.Length; ++i)
        {
            if (uiLabels[i] != null && !exceptList.Contains(uiLabels[i]))
            {
                uiLabels[i].effectStyle = UILabel.Effect.Shadow;
                uiLabels[i].effectColor = fontShadowColor;
                uiLabels[i].effectDistance = Vector2.one * (uiLabels[i].fontSize * fontShadowDistanceRatioWithFontSize1);
            }
        }
    }
}
