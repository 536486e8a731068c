/*
 * Runs one of two diagnostic HTTP calls against a module server whose host, port, login and
 * password come from an offlineModeTest.dataLM. Mode 0 posts a chosen token to /api/v1/init, and
 * any other mode sends a mark code to /api/v1/cis/outCheck. The constructor fills the token combo
 * from the cash-register values plus a manual-entry item and hides controls by mode. The OK
 * handler hides the window and runs Init or MarkCheck synchronously, and each appends request,
 * response or error text to the caller's diagBox and to logs before closing the window.
 */
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace OrderCheck.Windows.diagnostic
{
    public partial class messageUI : Window
    {
        /// <summary>
        /// Text box owned by the caller; every step appends to it rather than replacing it, so
        /// output from several dialogs accumulates there.
        /// </summary>
        private TextBox diagBox {get;set;}
        /// <summary>
        /// Mode selector read by the OK and selection handlers: 0 means initialization, any other
        /// value means mark check.
        /// </summary>
        private int type_ { get; set;}
        private offlineModeTest.dataLM data { get; set; }
        private bool manualToken { get; set; }
        public messageUI(int type, TextBox diagBox_, Dictionary<string,string> cashRegisters, offlineModeTest.dataLM _data, bool manualSetToken)
        {
            InitializeComponent();
            type_ = type;
            diagBox = diagBox_;
            data = _data;
            List<string> tokenss = new List<string>();
            // Only the dictionary values become combo items; the keys are dropped.
            foreach (var cash in cashRegisters.Values)
            {
                tokenss.Add(cash.ToString());
            } 
            // The manual-entry item is appended last, so with an empty dictionary it is the only
            // item and index 0 selects it.
            tokenss.Add("Указать вручную");
            tokensChoose.ItemsSource = tokenss;
            tokensChoose.SelectedIndex = 0;

            // The manual token box starts hidden and is shown either by manualSetToken here or by
            // picking the manual item in the combo.
            customBoxText.Visibility = System.Windows.Visibility.Collapsed;
            tokenLabelCustom.Visibility = System.Windows.Visibility.Collapsed;

            if (type_ == 0)
            {
                Title = "Инициализация ЛМ ЧЗ";
                // Base heights are 110 for init and 130 for mark check; the selection handler adds
                // 20 to these while the manual box is visible.
                this.Height = 110;
                markBox.Visibility = System.Windows.Visibility.Collapsed;
                markLabel.Visibility = System.Windows.Visibility.Collapsed;
                gsBox.Visibility = System.Windows.Visibility.Collapsed;
                gsLabel.Visibility = System.Windows.Visibility.Collapsed;

                // manualSetToken only has an effect in init mode: the combo is replaced by the
                // text box and customToken is forced on, so Init reads customBoxText.
                if (manualSetToken == true)
                {            
                    tokensChoose.Visibility = System.Windows.Visibility.Collapsed;
                    customBoxText.Visibility = System.Windows.Visibility.Visible;
                    customToken = true;
                    tokenLabel.Visibility = System.Windows.Visibility.Collapsed;
                    tokenLabelCustom.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                Title = "Проверка марки в ЛМ ЧЗ";
                this.Height = 130;
                // Mark-check mode hides the token picker and keeps the mark and separator inputs
                // visible.
                tokenLabel.Visibility = System.Windows.Visibility.Collapsed;
                tokensChoose.Visibility = System.Windows.Visibility.Collapsed;
                
            }
        }
        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            // The separator goes in before any request so each run's output is set apart in the
            // shared box.
            diagBox.Text += "\r================================\r";
            // The window is hidden first because the request below runs on the UI thread; both
            // paths close the window when they finish.
            Hide();
            if (type_ == 0)
            {
                Init();                
            }
            else
            {
                MarkCheck();
            }
        }

        /// <summary>
        /// Cuts the CIS part from the scanned mark, sends it in a GET query with Basic auth, shows
        /// the raw response, then shows its description field if it parses.
        /// </summary>
        private void MarkCheck()
        {
            string token = "";
            if (customToken)
            {
                if (customBoxText.Text.Length < 3)
                {
                    string promptValue = Interaction.InputBox("Не удалось определить токен. Введите токен от ЧЗ: ", "Нет токена", "", -1, -1);
                }
                else
                {
                    token = customBoxText.Text;
                }
            }
            else
            {
                token = tokensChoose.SelectedItem.ToString();
            }
            try
            {
                string cis = "";
                try
                {
                    // Example: with gsBox "~" and markBox "0104601234567890215abc~93xyz", the "~"
                    // becomes a group separator and the split leaves cis =
                    // "0104601234567890215abc"; text with no separator is used whole.
                    if (gsBox.Text.Length > 0 && markBox.Text.Contains(gsBox.Text))
                    {
                        // Character 29 is the ASCII group separator, which also splits the text
                        // when gsBox is empty or absent from the mark.
                        cis = markBox.Text.Replace(gsBox.Text, ((char)29).ToString()).Split(((char)29))[0];
                    }
                    else
                    {
                        cis = markBox.Text.Split(((char)29))[0];
                    }
                    
                }
                catch
                {
                    
                }
                // If extraction above threw, cis is still empty and the request goes out with an
                // empty cis parameter; escaping percent-encodes any remaining control or reserved
                // characters.
                string cisEscapStr = Uri.EscapeDataString(cis).ToString();

                string url = "http://" + data.url + ":" + data.port + "/api/v1/cis/outCheck?cis=" + cisEscapStr;
                string userNPass = data.login + ":" + data.password;
                logs.Write("MarkCheck Start","");
                // The login:password pair is Base64-encoded through offlineModeTest.Base64Encode
                // for the Basic Authorization header.
                string authorizationData = offlineModeTest.Base64Encode(userNPass);
                var httpWebRequest = (System.Net.HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "GET";
                httpWebRequest.Headers.Add("Authorization", "Basic " + authorizationData);
                string httpRequest = "Запрос:\r" + "URL:" + url + "\r" +
                    "Method:POST\r" +
                    "ContentType:application/json\r" +
                    "Authorization: Basic " + authorizationData +
                    "(Логин и пароль: " + userNPass + ")";

                diagBox.Text += httpRequest + "\r";
                logs.Write("Запрос:\r" + "URL:" + url + "\r" + "Method:GET\r" + "ContentType:application/json", "");
                // GetResponse throws a WebException on error statuses, which the outer catch turns
                // into an error line showing only the exception message.
                using (var streamReader = new StreamReader(((System.Net.HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()))
                {
                    var response = streamReader.ReadToEnd();
                    diagBox.Text += "\r" + "Ответ:" + "\r" + response + "\r";
                    logs.Write("Ответ:" + response, "");
                    try
                    {
                        // A response that does not deserialize into respJson is ignored here,
                        // since the raw text has already been shown.
                        respJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<respJson>(response);
                        diagBox.Text += "\r" + "Статус: " + resp.description + "\r";
                        logs.Write("rСтатус:" + resp.description,"");
                    }
                    catch
                    {

                    }                    
                }
                logs.Write("MarkCheck Done","");
            }
            catch (Exception exp)
            {
                diagBox.Text += "Ошибка: " + exp.Message + "\r";
                logs.Write("ERROR " + exp.Message + "\r" + exp.StackTrace, "");
            }
            // Reached after both success and failure, so the dialog always closes once a request
            // has been attempted.
            this.Close();
        }
        /// <summary>
        /// Sends the selected or typed token in a POST body to /api/v1/init; a typed token shorter
        /// than 3 characters stops with a message box before any request.
        /// </summary>
        private void Init()
        {
            string token = "";
            if (customToken)
            {
                if (customBoxText.Text.Length < 3)
                {
                    MainWindow.msgBox("Не верный токен, или он пустой");
                    return;
                }
                else
                {
                    token = customBoxText.Text;
                }
            }
            else
            {
                token = tokensChoose.SelectedItem.ToString();
            }
            try
            {
                logs.Write("Init Start","");
                string url = "http://" + data.url + ":" + data.port + "/api/v1/init";
                string userNPass = data.login + ":" + data.password;
                string authorizationData = offlineModeTest.Base64Encode(userNPass);
                var httpWebRequest = (System.Net.HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";
                httpWebRequest.Headers.Add("Authorization", "Basic " + authorizationData);
                string httpRequest = "Запрос:\r" + "URL:" + url + "\r" +
                    "Method:POST\r" +
                    "ContentType:application/json\r" +
                    "Authorization: Basic " + authorizationData +
                    "(Логин и пароль: " + userNPass + ")";

                diagBox.Text += httpRequest + "\r";                
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    // The body is the JSON serialization of q<string> built from the token; it is
                    // serialized once with a prefix for display and once for the wire.
                    q<string> bodyObj = new q<string>(token);
                    
                    string json = "Тело: " + Newtonsoft.Json.JsonConvert.SerializeObject(bodyObj);
                    diagBox.Text += json + "\r";
                    streamWriter.Write(JsonConvert.SerializeObject(bodyObj));
                    streamWriter.Flush();
                }

                // The response is requested only after the using block has closed the request
                // stream, which completes the body.
                var httpResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {                    
                    try
                    {
                        var Response = streamReader.ReadToEnd();
                        string respon = "Процесс иницализации запущен!\r" + "Response:" + Response;
                        diagBox.Text += "\r" + "Процесс иницализации запущен!\r" + "Response: " + Response + "\r";
                    }
                    catch
                    {

                    }
                }
                logs.Write("Init Done","");
            }
            catch (Exception exp)
            {
                // On failure the message adds a hint to check the token and the server's
                // configuration status.
                diagBox.Text += "Ошибка: " + exp.Message + "\r" + "Проверьте введенный токен, убедитесь что сервер в статусе not_configured." + "\r";
                logs.Write("ERROR " + exp.Message + "\r" + exp.StackTrace, "");
            }
            this.Close();

        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private bool customToken { get; set; }
        /// <summary>
        /// Switches between combo and manual token input; for example, picking the manual item in
        /// mark-check mode sets height 150, and picking a register sets it back to 130.
        /// </summary>
        private void tokensChoose_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The match is on the display text, so a register value equal to the manual-entry text
            // would also switch to manual input.
            if (tokensChoose.SelectedItem.ToString() == "Указать вручную")
            {
                customToken = true;
                customBoxText.Visibility = System.Windows.Visibility.Visible;
                if (type_ == 0)
                {
                    this.Height = 130;
                }
                else
                {
                    this.Height = 150;
                }
            }
            else
            {
                customToken = false;
                customBoxText.Visibility = System.Windows.Visibility.Collapsed;
                if (type_ == 0)
                {
                    this.Height = 110;
                }
                else
                {
                    this.Height = 130;
                }

            }
        }

        /// <summary>
        /// Replaces scanned group separators with the user's gsBox text so they stay visible in the
        /// box; MarkCheck turns them back. Setting Text here raises the event again, but the nested
        /// run finds no separator left to replace.
        /// </summary>
        private void markBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (gsBox.Text.Length > 0) markBox.Text = markBox.Text.Replace(((char)29).ToString(), gsBox.Text);
            }
            catch
            {
                
            }
        }
    }
}
