/*
 * A borderless splash form that fades itself in and out and then closes. The constructor sets half
 * opacity and starts a 60 ms timer. t_Tick raises Opacity by 0.02 per tick until it reaches 1,
 * then lowers it by 0.02 per tick until it reaches 0, then stops the timer and closes the form.
 * From 0.5 that is about 25 ticks in, roughly 1.5 s, and about 50 ticks out, roughly 3 s.
 */
using System;
using System.Windows.Forms;
using RalneLio.Tools.OutlookComponent;
using System.Drawing;
using TORTEZA.MessagingHelper;

namespace RalneLio.Tools.OutlookComponent
{
    public class Splash: Form
    {
        #region Properties
        private System.ComponentModel.IContainer components = null;
        internal string CLASS_NAME = "Splash Class";
        /// <summary>
        /// Created once by the static constructor and shared by every Splash instance.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile;
        System.Windows.Forms.Timer m_objTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Phase flags: fadeIn runs first, then fadeOut; both false means the animation has
        /// finished.
        /// </summary>
        bool fadeIn = true;
        bool fadeOut = false;
        #endregion

        #region Methods

        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is not added to components, so it is disposed separately here.
            if (disposing)
            {
                m_objTimer.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
            this.SuspendLayout();
            // 
            // Splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = RalneLio.Tools.OutlookComponent.Properties.Resources.splash_msg_viewer;
            this.ClientSize = new System.Drawing.Size(347, 180);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Splash";
            this.ResumeLayout(false);
        }

        #endregion

        #region Contruct

        static Splash()
        {
            m_objLogFile = new Logger.ExceptionLogger("");
        }

        public Splash()
        {
            try
            {
                this.FormBorderStyle = FormBorderStyle.None;
                // Starting value for the fade-in; InitializeComponent does not change Opacity.
                this.Opacity = 0.5;
                InitializeComponent();

                // Starting the timer here times the fade from construction rather than from when
                // the form is shown.
                this.SetAndStartTimer();               
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Splash", ex);
            }
            
        }
        #endregion

        private void SetAndStartTimer()
        {
            try
            {
                m_objTimer.Interval = 60;
                m_objTimer.Tick += new System.EventHandler(t_Tick);
                m_objTimer.Start();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetAndStartTimer", ex);
            }
        }

        private void t_Tick(object sender, EventArgs e)
        {
            string METHOD_NAME = "t_Tick";
            try
            {
                if (fadeIn == true)
                {
                    if (this.Opacity < 1)
                    {
                        this.Opacity += 0.02;
                    }
                    else
                    {
                        fadeIn = false;
                        fadeOut = true;
                    }
                }
                else if (fadeOut == true)
                {
                    if (this.Opacity > 0)
                        this.Opacity -= 0.02;
                    else
                        fadeOut = false;
                }

                // Both flags are false only after the fade-out has reached 0, so the form closes
                // only at the end of the animation.
                if (fadeIn == false && fadeOut == false)
                {
                    m_objTimer.Stop();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

    }
}
