/*
 * Handlers that turn a slider position into an inverted 0–255 alpha level and send it to every
 * KoDraw control in wnds.KoWindows and to MultipleScreen, plus measure-toolbar buttons that pick a
 * Docmeasure entry. DocmeasuresetTeLineParent_ValueChaned sets the Calc-alpha parameter on each
 * window, then calls AllTeLineParent_SetValue for the rest of the update, then copies the slider
 * value onto Docdrawset's slider. The shared KodarwParam field decides the argument pair
 * throughout: in back-colour mode the alpha argument goes first and argSetBackColor second.
 */
using AxKoDrawLib;
using Microsoft.Win32;
using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Management;
using System.Web.UI.WebControls;
using System.Windows.Forms;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Runs four passes: Calc-alpha plus selected-entity params 2 and 53 on each window, the
        /// same on MultipleScreen, then argSetAlpha and numbered params on each window, then the
        /// same on MultipleScreen. sender must be a TrackEditBarEx, or the as-cast yields null and
        /// reading slider.Value throws.
        /// </summary>
        private void AllTeLineParent_SetValue(object sender)
        {
            Delay(30);
            var slider = sender as TrackEditBarEx;
            EDrawArgument argument = KodarwParam;
            EDrawArgument subArgument = EDrawArgument.argSetCalcAlphe;
            // The slider drives alpha. In back-colour mode the alpha argument is sent with
            // argSetBackColor as its second value; otherwise KodarwParam is sent with the alpha
            // argument.
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argument = EDrawArgument.argSetCalcAlphe;
                subArgument = EDrawArgument.argSetBackColor;
            }
            double value = slider.Value;
            // Higher slider values give lower levels: 0 gives 255, 100 gives 0, and 50 gives
            // 127.5, which the int casts below truncate to 127.
            value = ((1 - (value / 100)) * 255);
            foreach (AxKoDraw i in wnds.KoWindows)
            {
                i.KoSetParam((int)argument, (int)subArgument, (int)value);
                // Selected entities get the same level as the window parameter.
                i.KoSetSelectedEntityParam(2, (int)value, 0);
                i.KoSetSelectedEntityParam(53, (int)value, 0);
            }


            // Rebuilds the same argument pair as the first pass for MultipleScreen.
            argument = KodarwParam;
            subArgument = EDrawArgument.argSetCalcAlphe;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argument = EDrawArgument.argSetCalcAlphe;
                subArgument = EDrawArgument.argSetBackColor;
            }
            value = slider.Value;
            value = ((1 - (value / 100)) * 255);
            MultipleScreen.KoSetParam((int)argument, (int)subArgument, (int)value);
            MultipleScreen.KoSetSelectedEntityParam(2, (int)value, 0);
            MultipleScreen.KoSetSelectedEntityParam(53, (int)value, 0);


            // This pass uses argSetAlpha rather than the Calc variant, so both parameter sets
            // receive the slider value.
            argument = KodarwParam;
            subArgument = EDrawArgument.argSetAlpha;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argument = EDrawArgument.argSetAlpha;
                subArgument = EDrawArgument.argSetBackColor;
            }
            value = slider.Value;
            value = ((1 - (value / 100)) * 255);
            foreach (AxKoDraw i in wnds.KoWindows)
            {
                i.KoSetParam((int)argument, (int)subArgument, (int)value);
            }
            // A separate loop, so every window has received argSetAlpha before any numbered
            // parameter is set; each numbered id takes 2 as its second value and the same level.
            foreach (AxKoDraw i in wnds.KoWindows)
            {
                i.KoSetParam(CSIDL_COMMON_DESKTOPDIRECTORY, 2, (int)value);
                i.KoSetParam(24, 2, (int)value);
                i.KoSetParam(VK_ESCAPE, 2, (int)value);
                i.KoSetParam(26, 2, (int)value);
                i.KoSetParam(28, 2, (int)value);
            }

            argument = KodarwParam;
            subArgument = EDrawArgument.argSetAlpha;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argument = EDrawArgument.argSetAlpha;
                subArgument = EDrawArgument.argSetBackColor;
            }
            value = slider.Value;
            value = ((1 - (value / 100)) * 255);
            // MultipleScreen receives the same alpha and numbered parameters as the windows above.
            MultipleScreen.KoSetParam((int)argument, (int)subArgument, (int)value);
            MultipleScreen.KoSetParam(CSIDL_COMMON_DESKTOPDIRECTORY, 2, (int)value);
            MultipleScreen.KoSetParam(24, 2, (int)value);
            MultipleScreen.KoSetParam(VK_ESCAPE, 2, (int)value);
            MultipleScreen.KoSetParam(26, 2, (int)value);
            MultipleScreen.KoSetParam(28, 2, (int)value);
        }
        private void DocmeasuresetTeLineParent_ValueChaned(object sender, EventArgs e)
        {
            EDrawArgument argument = KodarwParam;
            EDrawArgument subArgument = EDrawArgument.argSetCalcAlphe;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argument = EDrawArgument.argSetCalcAlphe;
                subArgument = EDrawArgument.argSetBackColor;
            }
            // Same inversion as in AllTeLineParent_SetValue, for example 50 becomes 127.
            double value = (sender as TrackEditBarEx).Value;
            value = ((1 - (value / 100)) * 255);
            foreach (AxKoDraw i in wnds.KoWindows)
            {
                i.KoSetParam((int)argument, (int)subArgument, (int)value);
            }
            // Passes sender on, so the same slider value drives the remaining windows and
            // MultipleScreen parameters.
            this.AllTeLineParent_SetValue(sender);
            // Reads Docmeasureset's slider rather than sender, keeping Docdrawset's slider in step
            // with it.
            this.Docdrawset.TeLineParent.Value = this.Docmeasureset.TeLineParent.Value;

        }
        private void DocToolsbar_SelectedIndexChanged(object sender, EventArgs e)
        {


        }

        private void DocSpecialEffects_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btMeasuScale_Click(object sender, EventArgs e)
        {
            // The change handler is called directly with null EventArgs, so it must not read e;
            // unlike the other two buttons, no Selected flag is set here.
            this.Docmeasure.SelectedIndex = 25;
            this.DocMeasure_SelectedIndexChanged(Docmeasure, null);
        }

        private void btMeasueLine_Click(object sender, EventArgs e)
        {
            this.Docmeasure.SelectedIndex = 1;
            // After the mode switch, the button is cast to oButton and marked Selected; the cast
            // throws if it is another control type.
            this.DocMeasure_SelectedIndexChanged(Docmeasure, null);
            ((oButton)btMeasueLine).Selected = true;
        }

        private void btMeasuePolygon_Click(object sender, EventArgs e)
        {
            // Same sequence as btMeasueLine_Click, with entry 6 instead of 1.
            this.Docmeasure.SelectedIndex = 6;
            this.DocMeasure_SelectedIndexChanged(Docmeasure, null);
            ((oButton)btMeasuePolygon).Selected = true;
        }

    }



}
