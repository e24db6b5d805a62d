/*
 * Window over DatabaseCopier: it lists the configured databases, shows the user sources of the
 * chosen one, and copies the selected sources on a background task while status lines come back to
 * the window.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Toolbox.DatabaseCopy4.Data;
using Toolbox.DatabaseCopy4.Tools;

namespace Toolbox.DatabaseCopy4
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the databases of the configuration, the sources of the chosen one, the copy
    /// of the chosen sources into the destination.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly DatabaseCopier _copier;

        public MainWindow()
        {
            InitializeComponent();
            var app = (App)Application.Current;
            _copier = new DatabaseCopier(app.Container);
            // Copy runs on a thread-pool thread and raises this event there, so the text is set
            // through the dispatcher; WPF controls throw when touched from another thread.
            _copier.TransferStatus += (sender, e) => Dispatcher.Invoke(() => StatusText.Text = e.Source + ": " + e.CounterSubstance + " substances. " + e.StatusInfo);
            // With a startup error, the database list stays empty and copying is disabled.
            if (!string.IsNullOrEmpty(app.Error))
            {
                StatusText.Text = app.Error;
                CopyButton.IsEnabled = false;
                return;
            }
            DatabaseList.ItemsSource = _copier.GetAvailableDBs();
        }

        private void DatabaseList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                SourceList.ItemsSource = _copier.GetSources((AvailableDBs)DatabaseList.SelectedItem);
            }
            catch (Exception ex)
            {
                StatusText.Text = ex.Message;
            }
        }

        private async void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            var db = (AvailableDBs)DatabaseList.SelectedItem;
            // Copied into a list before the await, so the background task doesn't read the UI's
            // selection.
            var sources = SourceList.SelectedItems.Cast<TbSourceModel>().ToList();
            if (db == null || sources.Count == 0)
                return;
            CopyButton.IsEnabled = false;
            // The catch keeps exceptions out of the async void handler, and the button comes back
            // after either success or failure.
            try
            {
                await Task.Run(() => _copier.Copy(db, sources));
            }
            catch (Exception ex)
            {
                StatusText.Text = ex.Message;
            }
            CopyButton.IsEnabled = true;
        }
    }
}
