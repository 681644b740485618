using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Web;
using System.Threading;
using System.Drawing;
using System.Security.Cryptography;
using System.Reflection;
using System.IO;
using Microsoft.Web.WebView2.Core;

namespace NetExtender.PopupForms
{
    public class NEWebViewForm : NEBasicPopupForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Microsoft.Web.WebView2.WinForms.WebView2 webView;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 폼 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            webView = new Microsoft.Web.WebView2.WinForms.WebView2();
            ((System.ComponentModel.ISupportInitialize)webView).BeginInit();
            SuspendLayout();
            // 
            // webView
            // 
            webView.AllowExternalDrop = true;
            webView.CreationProperties = null;
            webView.DefaultBackgroundColor = Color.White;
            webView.Location = new Point(10, 46);
            webView.Name = "webView";
            webView.Size = new Size(780, 492);
            webView.TabIndex = 22;
            webView.ZoomFactor = 1D;
            // 
            // NEWebViewForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 550);
            Controls.Add(webView);
            Name = "NEWebViewForm";
            Text = "NEWebViewForm";
            FormClosing += NEWebViewForm_FormClosing;
            Load += NEWebViewForm_Load;
            Shown += NEWebViewForm_Shown;
            Controls.SetChildIndex(webView, 0);
            ((System.ComponentModel.ISupportInitialize)webView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void webView_BasicAuthenticationRequested(object sender, CoreWebView2BasicAuthenticationRequestedEventArgs args)
        {
            string username = "";
            string password = "";
            NECommonUtil.GetCredential("PritaVioNetExtenderProxy", ref username, ref password);

            // Send credentials
            if (!string.IsNullOrEmpty(m_info.username))
            {
                args.Response.UserName = m_info.username;
                args.Response.Password = m_info.password;
            }
            else if (!string.IsNullOrEmpty(username))
            {
                args.Response.UserName = username;
                args.Response.Password = password;
            }
            m_info.username = "";
            m_info.password = "";
        }

        private bool m_type;
        private bool m_success;
        private bool m_hide = true;

        private URLInfo m_info = new URLInfo();
        private string m_message = "";
        private bool m_disposeWebview = true;

        public NEWebViewForm()
        {
            InitializeComponent();

            OKButtonHide = true;
            HideCancelButton = true;

            webView.DefaultBackgroundColor = Color.White;
        }

        public void SetHideBackend(bool hide)
        {
            m_hide = hide;
        }
        
        public void SetUrl(URLInfo info)
        {
            m_info = info;
        }

        public void SetHeader(bool type, string message)
        {
            m_type = type;
            m_message = message;

            if (m_type)
            {
                this.titleText = Properties.Localization.Alert;
            }
            else
            {
                this.titleText = message + " " + Properties.Localization.SAMLAuthentication;
            }
        }

        private void NEWebViewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (webView.CoreWebView2 != null)
            {
                webView.CoreWebView2.Stop();
            }

            if (webView != null && m_disposeWebview)
            {
                webView.Dispose();
            }

            if (m_success)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }

            if (m_hide)
            {
                MainForm.HideTransparentBox(false);
            }
        }
        #endregion

        #region Common Event

        private async void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (e.IsSuccess && webView != null && webView.CoreWebView2 != null)
            {
                try
                {
                    string version = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
                    webView.CoreWebView2.Settings.UserAgent = m_info.userAgent + " Mozilla/5.0 AppleWebKit/537.36 (KHTML, like Gecko) Chrome/142.0.0.0 Safari/537.36 Edg/142.0.0.0";
                    webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                    webView.CoreWebView2.BasicAuthenticationRequested += webView_BasicAuthenticationRequested;
                    webView.CoreWebView2.NavigationCompleted += WebView_NavigationCompleted;
                    webView.CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.All);
                    webView.CoreWebView2.WebResourceRequested += CoreWebView2_WebResourceRequested;

                    // Scroll to top
                    await webView.ExecuteScriptAsync(@"window.scroll(0,492);");

                    // Navigate
                    webView.CoreWebView2.Navigate(m_info.url);
                }
                catch (Exception ex)
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, ex.ToString());

                    // ERROR POPUP
                    NEErrorPopupForm popup = new NEErrorPopupForm();
                    Point point = MainForm.GetMainFormPosition();
                    point.X += 20;
                    point.Y += 66;
                    popup.Location = point;
                    popup.SetMessage(Properties.Localization.FailedRequest, NEFloatingMsg.FloatingType.Error);
                    popup.Show();
                }
            }
            else
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, "Failed to send request");

                // ERROR POPUP
                NEErrorPopupForm popup = new NEErrorPopupForm();
                Point point = MainForm.GetMainFormPosition();
                point.X += 20;
                point.Y += 66;
                popup.Location = point;
                popup.SetMessage(Properties.Localization.FailedRequest, NEFloatingMsg.FloatingType.Error);
                popup.Show();
            }
        }

        private void CoreWebView2_WebResourceRequested(object sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            string requestUrl = e.Request.Uri;

            string tfaApiPattern = @"^.*__api__/v1/logon/([^/]+)/tfa$";

            if (Regex.IsMatch(requestUrl, tfaApiPattern))
            {
                this.BeginInvoke((MethodInvoker)delegate ()
                {
                    m_success = true;
                    Thread.Sleep(1000);
                    Close();
                });
            }
        }

        #region WebView2 Proxy Connect

        string ToHex(byte[] bytes)
        {
            var sb = new System.Text.StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
                sb.Append(b.ToString("X2")); // 대문자 Hex
            return sb.ToString();
        }

        private string BuildUserDataFolder(string proxy)
        {
            byte[] hash = SHA1.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(proxy));
            string shortName = ToHex(hash);
            return "WebView2_Proxy_" + shortName;
        }

        private static string StripQuotes(string value)
        {
            return value == null ? value : value.Replace("\"", "");
        }

        private async void NEWebViewForm_Load(object sender, EventArgs e)
        {
            // Read Configuration
            Settings.PropertyArgs properties = Settings.Properties.Instance.GetProperties();

            // CoreWebView2 options
            CoreWebView2EnvironmentOptions options = new CoreWebView2EnvironmentOptions();

            // Proxy 설정이 활성화되지 않은 경우
            if (!properties.proxyConfig.proxyEnable)
            {
                options.AdditionalBrowserArguments = "--no-proxy-server";
            }
            else
            {
                if (properties.proxyConfig.type == "system")
                {
                    options.AdditionalBrowserArguments = "--proxy-auto-detect";
                }
                else if (properties.proxyConfig.type == "pacurl")
                {
                    options.AdditionalBrowserArguments = $"--proxy-pac-url=\"{StripQuotes(properties.proxyConfig.pacURL)}\"";
                }
                else if (properties.proxyConfig.type == "manual")
                {
                    string proxy = $"--proxy-server=\"{StripQuotes(properties.proxyConfig.hostname)}:{properties.proxyConfig.port}\"";
                    if (!String.IsNullOrEmpty(properties.proxyConfig.bypassString))
                    {
                        proxy += $" -proxy-bypass-list=\"{StripQuotes(properties.proxyConfig.bypassString)}\"";
                    }
                    options.AdditionalBrowserArguments = proxy;
                }
            }

            if (!m_type)
            {
                options.AllowSingleSignOnUsingOSPrimaryAccount = true;
            }   // else = Two Factor Authentication

            try
            {
                string userDataFolder = Path.Combine(NECommonUtil.PROGRAMDATA_PATH_STR, BuildUserDataFolder(options.AdditionalBrowserArguments));
                var environment = await CoreWebView2Environment.CreateAsync(null, userDataFolder, options);
                webView.CoreWebView2InitializationCompleted += WebView_CoreWebView2InitializationCompleted;
                await webView.EnsureCoreWebView2Async(environment);
            }
            catch (Exception exception)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, exception.ToString());

                // ERROR POPUP
                NEErrorPopupForm popup = new NEErrorPopupForm();
                Point point = MainForm.GetMainFormPosition();
                point.X += 20;
                point.Y += 66;
                popup.Location = point;
                popup.SetMessage(Properties.Localization.FailedRequest, NEFloatingMsg.FloatingType.Error);
                popup.Show();
            }
        }

        #endregion WebView2 Proxy Connect

        private async void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // SAML SSO consumer
            if (webView != null && webView.CoreWebView2 != null && webView.CoreWebView2.Source.Contains("/__api__/v1/logon/saml2ssoconsumer") && e.IsSuccess)
            {
                string json = await webView.CoreWebView2.ExecuteScriptAsync("document.documentElement.outerHTML;");

                if (!json.Contains("logout"))
                {
                    m_disposeWebview = false;
                    m_success = true;
                    Thread.Sleep(1000);
                    Close();
                }
                else
                {
                    NotClose = true;
                }
            }

            // Login Success
            if (webView != null && webView.CoreWebView2 != null && webView.CoreWebView2.Source.Contains("session-status/#/extender-success") && e.IsSuccess)
            {
                m_disposeWebview = false;
                m_success = true;
                Thread.Sleep(1000);
                Close();
            }
            // Login Logout
            else if (webView != null && webView.CoreWebView2 != null && webView.CoreWebView2.Source.Contains("session-status/#/logout"))
            {
                m_success = true;

                if(!String.IsNullOrEmpty(m_info.defaultMessage))
                {
                    Thread.Sleep(3000);
                }
                else
                {
                    Thread.Sleep(1000);
                }
                
                Close();
            }
            // SAML SSO error
            else if (webView != null && webView.CoreWebView2 != null && webView.CoreWebView2.Source.Contains("session-status/#/saml-error") && e.IsSuccess)
            {
                m_disposeWebview = false;
                m_success = true;
                Thread.Sleep(3000);
                Close();
            }
            // Welcome page reached
            else if (webView != null && webView.CoreWebView2 != null && webView.CoreWebView2.Source.Contains("/cgi-bin/welcome") && e.IsSuccess)
            {
                m_success = true;

                if(m_type && !String.IsNullOrEmpty(m_message))
                {
                    Thread.Sleep(3000);
                }

                Close();
            }
            else if(m_info.reconnect && webView != null && webView.CoreWebView2 != null && webView.CoreWebView2.Source.Contains("/cgi-bin/login") && e.IsSuccess)
            {
                m_success = true;

                Thread.Sleep(500);
                Close();
            }
        }

        private void NEWebViewForm_Shown(object sender, EventArgs e)
        {
            if (m_type && !String.IsNullOrEmpty(m_message))
            {
                NEErrorPopupForm popup = new NEErrorPopupForm();
                Point point = MainForm.GetMainFormPosition();
                point.X += 20;
                point.Y += 66;
                popup.Location = point;
                popup.SetMessage(m_message, NEFloatingMsg.FloatingType.Error);
                popup.Show();
            }
            else if(!m_type && !String.IsNullOrEmpty(m_info.defaultMessage))
            {
                NEErrorPopupForm popup = new NEErrorPopupForm();
                Point point = MainForm.GetMainFormPosition();
                point.X += 20;
                point.Y += 66;
                popup.Location = point;
                popup.SetMessage(m_info.defaultMessage, NEFloatingMsg.FloatingType.Error);
                popup.Show();
            }
        }
        #endregion
    }
}
