/*
 * Prepares a UILabel for the current language and theme. On enable it applies the Chinese size and
 * spacing overrides and picks a font from UberManager. It sets the font only once, and it
 * reapplies the Statics gradient colors every time. Start and SetText fill the text from the
 * shared GUI_LabelReader.labels table, indexed by the chosen LabelText value. Replace is a
 * coroutine that swaps a one-character marker in the finished text for a line break or a space
 * followed by new text.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_Label : MonoBehaviour
{
    /// <summary>
    /// When true, Start and SetText overwrite the label text from the labels table; when false, the
    /// text set on the label is kept.
    /// </summary>
    public bool doSetText_;
    /// <summary>
    /// Chooses the Statics.lightGradientText pair instead of Statics.gradientText.
    /// </summary>
    public bool useLightGradient;
    /// <summary>
    /// Only OnEnable honours this; SetText applies the gradient regardless.
    /// </summary>
    public bool dontChangeGradient;
    public bool useLargeFont;
    /// <summary>
    /// Takes priority over useLargeFont when the font is chosen.
    /// </summary>
    public bool isExclusivelyNumber;
    /// <summary>
    /// Replaces fontSize outright, not added to it; used only when above zero and the language is
    /// "Chinese".
    /// </summary>
    public int chineseSizeAdjustment;
    /// <summary>
    /// Any nonzero value replaces spacingY for Chinese; zero leaves the label's own spacing.
    /// </summary>
    public int chineseSpacingAdjustment;
    /// <summary>
    /// Any nonzero value replaces spacingX for Chinese.
    /// </summary>
    public int chineseCharSpacingAdjustment;
    public LabelText label;
    /// <summary>
    /// Latch so the font and Chinese overrides run once; it is set only after a font was actually
    /// assigned.
    /// </summary>
    private bool fontSet;
    public GUI_Label()
    {
    }

    public virtual void OnEnable()
    {
        UILabel labelUI;
        UberManager uberManager;
        // If UberManager.usedFont is still unset, fontSet stays false and this whole block,
        // Chinese overrides included, runs again on the next enable.
        if (!this.fontSet)
        {
            labelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
            // The manager is located by object name, so a scene without "__UberManager" makes this
            // line throw.
            uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
            if (UberManager.language == "Chinese" && this.chineseSizeAdjustment > 0)
            {
                labelUI.fontSize = this.chineseSizeAdjustment;
            }
            if (UberManager.language == "Chinese" && this.chineseSpacingAdjustment != 0)
            {
                labelUI.spacingY = this.chineseSpacingAdjustment;
            }
            if (UberManager.language == "Chinese" && this.chineseCharSpacingAdjustment != 0)
            {
                labelUI.spacingX = this.chineseCharSpacingAdjustment;
            }
            // Font choice order: numbers font if isExclusivelyNumber, else the large font if
            // useLargeFont, else the shared usedFont.
            if (UberManager.usedFont)
            {
                if (this.isExclusivelyNumber)
                {
                    labelUI.ambigiousFont = uberManager.usedFontNumbers_;
                }
                else
                {
                    if (this.useLargeFont)
                    {
                        labelUI.ambigiousFont = uberManager.usedFontLarge_;
                    }
                    else
                    {
                        labelUI.ambigiousFont = UberManager.usedFont;
                    }
                }
                this.fontSet = true;
                // Keeps glyphs sharp whenever the label is shrunk to fit.
                labelUI.keepCrispWhenShrunk = UILabel.Crispness.Always;
            }
        }
        UILabel gradientLabelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
        // Both gradient lists are read at index 0 for the top colour and index 1 for the bottom.
        if (gradientLabelUI.applyGradient && Statics.gradientText.Count > 0 && !this.dontChangeGradient)
        {
            if (!this.useLightGradient)
            {
                gradientLabelUI.gradientTop = Statics.gradientText[0];
                gradientLabelUI.gradientBottom = Statics.gradientText[1];
            }
            else
            {
                gradientLabelUI.gradientTop = Statics.lightGradientText[0];
                gradientLabelUI.gradientBottom = Statics.lightGradientText[1];
            }
        }
    }

    public virtual void Start()
    {
        UILabel labelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
        if (this.doSetText_)
        {
            // The enum's hash code serves as the line index, which for an int-backed enum is its
            // numeric value; GUI_LabelReader.ReadLabels must have filled the list first.
            labelUI.text = GUI_LabelReader.labels[((Enum)this.label).GetHashCode()];
        }
    }

    public virtual void SetText()
    {
        UILabel labelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
        if (this.doSetText_)
        {
            labelUI.text = GUI_LabelReader.labels[((Enum)this.label).GetHashCode()];
        }
        // Unlike OnEnable, this skips the dontChangeGradient and list-count checks.
        if (labelUI.applyGradient)
        {
            if (!this.useLightGradient)
            {
                labelUI.gradientTop = Statics.gradientText[0];
                labelUI.gradientBottom = Statics.gradientText[1];
            }
            else
            {
                labelUI.gradientTop = Statics.lightGradientText[0];
                labelUI.gradientBottom = Statics.lightGradientText[1];
            }
        }
    }

    /// <summary>
    /// The marker is treated as one character. Example: text "Hello #World", marker "#", IndexOf 6,
    /// firstLine "Hello" (the character before the marker is dropped too), lastLine "World", result
    /// "Hello\n" + replaceWith + "World".
    /// </summary>
    public virtual IEnumerator Replace(string replaceChar, string replaceWith, bool lineBreak)
    {
        UILabel labelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
        ((Behaviour)labelUI).enabled = false;
        // The label stays disabled for one frame before the edit and is re-enabled after it.
        yield return null;
        // A marker at index 0 also fails this test and ends in the warning branch.
        if (labelUI.text.IndexOf(replaceChar) > 0)
        {
            string firstLine = labelUI.text.Substring(0, labelUI.text.IndexOf(replaceChar) - 1);
            string lastLine = labelUI.text.Substring(labelUI.text.IndexOf(replaceChar) + 1);
            if (lineBreak)
            {
                labelUI.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(firstLine, "\n"), replaceWith), lastLine);
            }
            else
            {
                labelUI.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(firstLine, " "), replaceWith), lastLine);
            }
        }
        else
        {
            Debug.LogWarning(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("no character: ", replaceChar), ", in : "), labelUI.text));
        }
        ((Behaviour)labelUI).enabled = true;
    }

    public virtual void Main()
    {
    }
}
