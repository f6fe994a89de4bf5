/*
 * Exercises FormBase's frame through a small subclass, checks that FormMantel takes the bounds it
 * is given, and checks that LogHelper appends to its log file. The frame tests find controls by
 * name with ScanQRCodeTests.Find, so they depend on those control names.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using zzhlapp_client.Business;

namespace App_SignUtility.Tests
{
    /// <summary>
    /// FormBase's frame rules, FormMantel's bounds and LogHelper's file.
    /// </summary>
    public class FormTests
    {
        private class Framed : FormBase
        {
            public Framed(bool isMainForm)
            {
                // The second argument picks the main-form frame (true) or the dialog frame (false)
                // that the tests compare.
                SetFormType("Framed", isMainForm);
            }

            public void DoubleClickHeader()
            {
                // OnDoubleClick is protected, so reflection raises the header's double-click as a
                // user would.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panelHeader, new object[] { EventArgs.Empty });
            }
        }

        [Fact]
        public void AMainFormCanBeResizedAndItsHeaderMaximisesIt()
        {
            using (Framed form = new Framed(true))
            {
                form.Show();
                Button buttonMax = ScanQRCodeTests.Find<Button>(form, "buttonMax");

                Assert.True(ScanQRCodeTests.Find<Button>(form, "buttonMin").Visible);
                Assert.True(buttonMax.Visible);
                Assert.True(ScanQRCodeTests.Find<Panel>(form, "panelLeft").Enabled);
                Assert.True(ScanQRCodeTests.Find<Panel>(form, "panelBottom").Enabled);

                // Under Xvfb no window manager carries out the maximise itself, so the test reads
                // what the frame sets for it.
                form.DoubleClickHeader();
                // After a header double-click the maximum size equals the primary screen's working
                // area and the maximise button's text becomes □.
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, form.MaximumSize);
                Assert.Equal("□", buttonMax.Text);
            }
        }

        [Fact]
        public void ADialogCannotBeResizedAndClosesWithoutAsking()
        {
            // No using block here, because the close button is expected to dispose the form, which
            // the last assertion checks.
            Framed form = new Framed(false);
            form.Show();

            Assert.False(ScanQRCodeTests.Find<Button>(form, "buttonMin").Visible);
            Assert.False(ScanQRCodeTests.Find<Button>(form, "buttonMax").Visible);
            Assert.False(ScanQRCodeTests.Find<Panel>(form, "panelLeft").Enabled);
            Assert.False(ScanQRCodeTests.Find<Panel>(form, "panelTop").Enabled);
            Assert.Equal("Framed", ScanQRCodeTests.Find<Label>(form, "labelTitle").Text);

            ScanQRCodeTests.Find<Button>(form, "buttonClose").PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void TheMantelCoversTheBoundsItIsGiven()
        {
            using (FormMantel mantel = new FormMantel(10, 20, 300, 200))
            {
                mantel.Show();
                Assert.Equal(new Rectangle(10, 20, 300, 200), mantel.Bounds);
            }
        }

        [Fact]
        public void LogExceptionAppendsMessageAndStackTraceToTheLogFile()
        {
            string logFile = Path.Combine(Path.GetDirectoryName(typeof(LogHelper).Assembly.Location), "App_SignUtility.log");
            // Starting without a log file lets the test count exactly the two entries written
            // below.
            File.Delete(logFile);
            try
            {
                throw new InvalidOperationException("service answered 500");
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex);
                LogHelper.LogException(ex);
            }

            string log = File.ReadAllText(logFile);
            Assert.Contains("service answered 500", log);
            // The exception is thrown inside this test, so the test's own method name appears in
            // the stack trace.
            Assert.Contains(nameof(LogExceptionAppendsMessageAndStackTraceToTheLogFile), log);
            // First and last positions differ only if both calls left an entry, showing the file
            // is appended to rather than overwritten.
            Assert.NotEqual(log.IndexOf("service answered 500"), log.LastIndexOf("service answered 500"));
        }
    }
}
