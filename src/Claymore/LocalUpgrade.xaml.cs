/*
 * Dialog that runs a firmware upgrade through the shared Interface object and shows its progress.
 * It subscribes to Interface.upgradeCallback in its constructor. When Interface.bLocalUpgrade is
 * false, it hides its choices and starts the upgrade at once; otherwise it waits for Next, where
 * the user may record a skip setting instead. Each callback update is queued on the thread pool
 * and then posted to the window's Dispatcher, so controls are touched only on the UI thread.
 * bSuccessful lets the caller read the outcome after the dialog closes.
 */
using System;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.Windows.Markup;

namespace Claymore
{
    /// <summary>
    /// LocalUpgrade.xaml 的互動邏輯
    /// </summary>
    public partial class LocalUpgrade : Window, IComponentConnector
    {
        public bool bSuccessful = false;

        public LocalUpgrade()
        {
            this.InitializeComponent();

            // Subscribing before upgrade() is called lets reports raised during that call reach
            // this window.
            Interface.getInstance().upgradeCallback += new Interface.UpgradeCallback(upgradeKbCallBack);

            if (Interface.getInstance().bLocalUpgrade == false)
            {
                tbContent.Text = "Do not disconnect any ROG device or shut down your computer until the update is finished.";
                cbSkipUpdate.Visibility = Visibility.Hidden;
                lblSkipUpdate.Visibility = Visibility.Hidden;
                btnCancel.Visibility = Visibility.Hidden;
                btnNext.Visibility = Visibility.Hidden;

                Interface.getInstance().upgrade();
            }
        }

        #region GUI

        public void DragWindow(object sender, MouseButtonEventArgs args)
        {
            DragMove();
        }

        private void OnClick(object sender, EventArgs e)
        {
            // 取消
            if (sender == btnCancel)
            {
                DialogResult = false;
            }
            // 下一步
            else if (sender == btnNext)
            {
                // IsChecked is a nullable bool; only a ticked box passes == true.
                if (cbSkipUpdate.IsChecked == true && cbSkipUpdate.IsChecked != null)
                {
                    // Stored as "1" under section Config, key SkipLocalUpgrade, through IniHelper;
                    // setting DialogResult then closes a dialog opened with ShowDialog.
                    IniHelper.getInstance().setConfig("Config", "SkipLocalUpgrade", "1");

                    DialogResult = true;
                }
                else
                {
                    tbContent.Text = "韌體更新中,更新過程中請勿移除鍵盤.";
                    cbSkipUpdate.Visibility = Visibility.Hidden;
                    lblSkipUpdate.Visibility = Visibility.Hidden;
                    btnCancel.Visibility = Visibility.Hidden;
                    btnNext.Visibility = Visibility.Hidden;

                    Interface.getInstance().upgrade();
                }
                
            }
            // 完成
            else if (sender == btnFinish)
            {
                DialogResult = true;
            }
        }

        private void upgradeKbCallBack(int iPercentage, int iUpgradeStatus)
        {
            // INSTALLING only moves the bar, SUCCESSFUL also shows the finish button, and any
            // other status, including FAILURE and every ERROR_ code, shows the failure text.
            if (iUpgradeStatus == UpgradeStatus.INSTALLING)
            {
                WaitCallback workItemForeground = delegate
                {
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        pbPercentage.Value = iPercentage;
                        return;
                    }), new object[0]);
                };
                ThreadPool.QueueUserWorkItem(workItemForeground);
            }
            else if(iUpgradeStatus == UpgradeStatus.SUCCESSFUL)
            {
                // Set on the calling thread right away, before the queued UI update runs.
                bSuccessful = true;
                WaitCallback workItemSuccess = delegate
                {
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        pbPercentage.Value = iPercentage;
                        tbContent.Text = "韌體更新完成!";
                        btnFinish.Visibility = Visibility.Visible;
                        return;
                    }), new object[0]);
                };
                ThreadPool.QueueUserWorkItem(workItemSuccess);                
            }
            else
            {
                WaitCallback workItemFailed = delegate
                {
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        tbContent.Text = "韌體更新失敗!!";
                        return;
                    }), new object[0]);
                };
                ThreadPool.QueueUserWorkItem(workItemFailed);
            }
        }

        #endregion      

    }
}
