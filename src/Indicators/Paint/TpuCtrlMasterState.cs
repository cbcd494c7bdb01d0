/*
 * Shows which kind of client holds mastership of the Rapid resource domain, as one of three icons
 * or none. Initialization fills a static image list with the three client icons, looks up the
 * Rapid domain and hooks its Changed event. On each change the handler picks an icon from the
 * current holder and posts the image assignment through BeginInvoke, each inside its own empty
 * catch so a failed assignment is dropped silently.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using V5Paint = DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint;
using DRAVEVIO.Robotics.Paint.Logging;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint
{
    /// <summary>
    /// Mastership state indicator control
    /// </summary>
    public class TpuCtrlMasterState : TpuCtrlStateBase
    {
        #region private data

        /// <summary>
        /// Stays null when no controller or no Rapid domain was found; no Changed handler is hooked
        /// then.
        /// </summary>
        private V5Paint.Mastership.MastershipResource _resourceDomainRapid;

        #endregion

        #region protected methods
        protected override void TpuInitialize(ITpuApplication iTpuApplication)
        {
            base.TpuInitialize(iTpuApplication);

            try
            {
                // fill the image list with the overlay bitmaps
                this.FillImageList();

                this._resourceDomainRapid = this.m_PaintController.Mastership.GetResourceDomain(V5Paint.Mastership.MastershipResourceDomain.Rapid);

                // GetResourceDomain may yield null; the handler is hooked only for a real domain,
                // so the field is non-null whenever the handler runs.
                if (null != this._resourceDomainRapid)
                {
                    this._resourceDomainRapid.Changed += new Handler(_resourceDomainRapid_Changed);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }
        #endregion

        #region private methods

        private void _resourceDomainRapid_Changed()
        {
            try
            {
                // Not holding mastership clears the icon entirely rather than showing a client
                // image.
                if (false == this._resourceDomainRapid.Holdmastership)
                {
                    // UI update with Invoke
                    this.BeginInvoke(new GuiDelegate(delegate()
                    {
                        try
                        {
                            this.Image = null;
                        }
                        catch
                        {
                        }
                    }));
                }
                else
                {
                    // The location check wins over the application check and ignores case, whereas
                    // the Application match below is an exact, case-sensitive string comparison.
                    if (this._resourceDomainRapid.Location.Equals(@"FlexPaintPendant", StringComparison.OrdinalIgnoreCase))
                    {
                        // UI update with Invoke
                        this.BeginInvoke(new GuiDelegate(delegate()
                        {
                            try
                            {
                                // Index 0 is the ClientIdTpu icon, the first one FillImageList
                                // adds.
                                this.Image = _imageList.Images[0];
                            }
                            catch
                            {
                            }
                        }));
                    }
                    else if (this._resourceDomainRapid.Application == "System Inputs")
                    {
                        // UI update with Invoke
                        this.BeginInvoke(new GuiDelegate(delegate()
                        {
                            try
                            {
                                this.Image = _imageList.Images[1];
                            }
                            catch
                            {
                            }
                        }));
                    }
                    else
                    {
                        // UI update with Invoke
                        this.BeginInvoke(new GuiDelegate(delegate()
                        {
                            try
                            {
                                this.Image = _imageList.Images[2];
                            }
                            catch
                            {
                            }
                        }));
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Exception(ex);
            }
        }

        /// <summary>
        /// Builds the static list in the fixed order ClientIdTpu, ClientIdPlc, ClientIdGui; the
        /// handler's indices 0 to 2 depend on that order. A missing file stops loading at that
        /// point and is logged, so later indices throw inside the handler's empty catches and the
        /// image is left unchanged.
        /// </summary>
        private void FillImageList()
        {
            string iconFile = string.Empty;

            try
            {
                _imageList = new ImageList();
                _imageList.ImageSize = new Size(24, 24);

                iconFile = ResourceFolder + @"ClientIdTpu24.gif";
                _imageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"ClientIdPlc24.gif";
                _imageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"ClientIdGui24.gif";
                _imageList.Images.Add(new Bitmap(iconFile));
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        #endregion

        #region private data

        /// <summary>
        /// Static, so every instance shares one list and each initialization replaces it with a
        /// fresh one.
        /// </summary>
        private static ImageList _imageList;

        #endregion

        /// <summary>
        /// Parameterless delegate used to post the image updates through BeginInvoke.
        /// </summary>
        public delegate void GuiDelegate();
    }
}
