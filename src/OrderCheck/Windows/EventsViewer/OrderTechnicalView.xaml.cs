/*
 * Shows the technical details of one order, taken from an OrderFullDetails object set as the
 * control's DataContext. On construction it fills labels and headers from the language model in
 * VM._dataContext.lang, and it recolours a status dot whenever the DataContext changes. Buttons
 * copy a GUID from their Tag, or a short text report, to the clipboard. The global search button
 * walks up the visual tree to the hosting EventsMainPage and navigates to a UidSearchWindow, which
 * searches all of that page's sessions for the order id.
 */
using OrderCheck.language;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace OrderCheck.Windows.EventsViewer
{
    public partial class OrderTechnicalView : UserControl
    {
        public OrderTechnicalView()
        {
            // InitializeComponent must run first because it creates the named elements that
            // ApplyLocalization writes to; before it, those fields are still null.
            InitializeComponent();
            ApplyLocalization();
            // The transactions dot turns green once a transactions file holding the order is found.
            DataContextChanged += (s, e) => TransStatusDot.Fill = (e.NewValue as OrderFullDetails)?.TransactionsFound == true ? System.Windows.Media.Brushes.Green : System.Windows.Media.Brushes.Gray;
        }

        /// <summary>
        /// Rebuilds the Text binding of a TextBlock with a new StringFormat, because a binding
        /// already in use cannot be edited. Path, mode, update trigger and converter settings are
        /// copied from the old binding. If the TextBlock has no binding on Text, nothing changes.
        /// </summary>
        private void UpdateBindingFormat(TextBlock textBlock, string newFormat)
        {
            var expression = BindingOperations.GetBindingExpression(textBlock, TextBlock.TextProperty);

            if (expression != null)
            {
                var originalBinding = expression.ParentBinding;

                var newBinding = new Binding(originalBinding.Path.Path)
                {
                    Mode = originalBinding.Mode,
                    UpdateSourceTrigger = originalBinding.UpdateSourceTrigger,
                    StringFormat = newFormat,
                    Converter = originalBinding.Converter,
                    ConverterParameter = originalBinding.ConverterParameter,
                    ConverterCulture = originalBinding.ConverterCulture
                };

                // A Binding may carry only one of ElementName, RelativeSource and Source, so only
                // the first one that is set is copied, in that order. If none is set, the new
                // binding resolves against the DataContext, as the old one did.
                if (originalBinding.ElementName != null)
                    newBinding.ElementName = originalBinding.ElementName;
                else if (originalBinding.RelativeSource != null)
                    newBinding.RelativeSource = originalBinding.RelativeSource;
                else if (originalBinding.Source != null)
                    newBinding.Source = originalBinding.Source;

                // Setting the new binding replaces the old one on Text, so the shown value is
                // evaluated again with the new format.
                BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, newBinding);
            }
        }


        private void GlobalSearchBtn_Click(object sender, RoutedEventArgs e)
        {
            // DataContext içindeki seçili siparişin UID'sini al
            if (this.DataContext is OrderFullDetails currentOrder && !string.IsNullOrEmpty(currentOrder.OrderId))
            {
                // The search needs the sessions list held by the hosting page, so this control
                // must sit inside an EventsMainPage. If it does not, or that page has no sessions
                // list, the click does nothing.
                var eventsMainPage = FindParent<EventsMainPage>(this);

                if (eventsMainPage != null && eventsMainPage.AllSessions != null)
                {
                    // Yeni sayfayı oluştur ve UID + Arşiv Listesi ile doldur
                    var searchWindow = new UidSearchWindow(currentOrder.OrderId, eventsMainPage.AllSessions);

                    // Sayfayı aç
                    System.Windows.Navigation.NavigationService.GetNavigationService(this)?.Navigate(searchWindow);
                }
            }
        }

        // Helper: Visual tree üzerinden parent window bulur
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Each call moves one level up the visual tree and returns the first ancestor of type
            // T, or null once the root is passed. The child itself is never tested.
            DependencyObject parentObject = System.Windows.Media.VisualTreeHelper.GetParent(child);
            if (parentObject == null) return null;

            T parent = parentObject as T;
            if (parent != null) return parent;

            return FindParent<T>(parentObject);
        }

        public void ApplyLocalization()
        {
            langModel VM_Lang = VM._dataContext.lang;
            if (VM_Lang == null) return;

            // Only this button has fallback text. The other assignments below take the language
            // value as it is.
            GlobalSearchBtn.Content = VM_Lang.ot_GlobalSearchBtn ?? "🔍 НАЙТИ ЭТОТ UID ВО ВСЕХ БАЗАХ";

            Name_OrderTechnicalView_TextBlock_141.Text = VM_Lang.ot_RecoveryTools;
            Name_OrderTechnicalView_GroupBox_142.Header = VM_Lang.ot_MainGuids;
            Name_OrderTechnicalView_Label_143.Content = VM_Lang.ot_OrderId;
            Name_OrderTechnicalView_Label_144.Content = VM_Lang.ot_Status;
            Name_OrderTechnicalView_Label_145.Content = VM_Lang.ot_OrderType;
            Name_OrderTechnicalView_Label_146.Content = VM_Lang.ot_Delivery;

            Name_OrderTechnicalView_GroupBox_147.Header = VM_Lang.ot_FiscalInfo;
            Name_OrderTechnicalView_Label_148.Content = VM_Lang.ot_CashRegister;
            Name_OrderTechnicalView_Label_149.Content = VM_Lang.ot_SessionId;

            Name_OrderTechnicalView_TextBlock_150.Text = VM_Lang.ot_FinancialTransactions;

            Name_OrderTechnicalView_GroupBox_151.Header = VM_Lang.ot_Prepayments;
            Name_OrderTechnicalView_GroupBox_152.Header = VM_Lang.ot_AppliedDiscounts;

            Name_OrderTechnicalView_Button_155.Content = VM_Lang.ot_CopyFullReport;
            Name_OrderTechnicalView_GroupBox_156.Header = VM_Lang.ot_DataSources;

            Name_OrderTechnicalView_TextBlock_157.Text = VM_Lang.ot_EventsDb;
            Name_OrderTechnicalView_TextBlock_158.Text = VM_Lang.ot_TransactionsDb;
            Name_OrderTechnicalView_TextBlock_159.Text = VM_Lang.ot_TempPathNote;
        }

        /// <summary>
        /// Template labels of the discount list are not reachable through named fields, so each
        /// takes its text when it loads.
        /// </summary>
        private void TemplateLabel_Loaded(object sender, RoutedEventArgs e)
        {
            var lang = VM._dataContext.lang;
            if (sender is TextBlock tb && lang != null)
                tb.Text = tb.Name == "Name_OrderTechnicalView_TextBlock_153" ? lang.ot_CampaignId : lang.ot_TypeGuid;
        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button btn && btn.Tag != null)
            {
                // The Tag holds the value to copy. A Tag whose text is empty is ignored, and the
                // clipboard keeps its contents.
                string guid = btn.Tag.ToString();
                if (!string.IsNullOrEmpty(guid))
                {
                    Clipboard.SetText(guid);
                }
            }
        }

        private void CopyReport_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is OrderFullDetails current)
            {
                langModel VMLang = VM._dataContext.lang;
                // Without a language model there are no format strings, so no report is built or
                // copied.
                if (VMLang == null) return;

                var reportLines = new System.Text.StringBuilder();
                // Each format string from the language model receives a single value through its
                // {0} placeholder. The status line is joined with a space instead.
                reportLines.AppendLine(string.Format(VMLang.ot_ReportOrderFormat, current.OrderNum));
                reportLines.AppendLine(string.Format(VMLang.ot_ReportGuidFormat, current.OrderId));
                reportLines.AppendLine(VMLang.ot_Status + " " + current.OrderStatus);
                reportLines.AppendLine(string.Format(VMLang.ot_ReportOpenedFormat, current.OpenTime));
                reportLines.AppendLine(string.Format(VMLang.ot_ReportClosedFormat, current.CloseTime));
                reportLines.AppendLine("--------------------------");
                reportLines.AppendLine(string.Format(VMLang.ot_ReportSumFormat, current.TotalSum));

                Clipboard.SetText(reportLines.ToString());
                MainWindow.msgBox(VMLang.ot_ReportCopiedMsg,"");
            }
        }
    }
}
