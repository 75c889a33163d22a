/*
 * Packs the local debug logs into a zip and sends it to an FTP server while showing progress on
 * screen. OnSubmit first checks that the configured debug file exists, then builds an
 * UpLoadLogEntity and a unique zip name and zips the trace folder on a worker task. Back on the UI
 * thread, it starts a second, cancellable task that calls UpLoadFile. UpLoadFile passes three
 * callbacks to FTPMgr.Upload that update SizeDesc, NowValue and Speed through DispatcherUiAction
 * and swap the loading overlay text. When the upload task ends, the overlay is stopped and the
 * view navigates back.
 */
using Business.Tool;
using Business.ZMessageBox;
using Common.UIFrame.View;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;
using System.Windows;
using Common.Base;
using Common.Utility;

namespace Frame.Area.Home.ViewModel
{
    public class UpLoadLogViewModel : ViewModelDefault
    {
        private string titlecontent = "问题反馈";
        private string txt_debuginfoex;
        /// <summary>
        /// Holds the user's feedback text, which goes into the uploaded entity and the name hash;
        /// it is also overwritten with error text when the file check or the upload fails.
        /// </summary>
        private string message;
        private int _maxValue;
        /// <summary>
        /// Set from UpLoadFile as a whole percentage from 0 to 100.
        /// </summary>
        private int _nowValue;
        private string speed;
        private string state;
        private string sizedesc;

        public UpLoadLogViewModel()
        {

        }

        public override void ViewLoaded()
        {

            base.ViewLoaded();
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string TitleContent
        {
            get { return this.titlecontent; }
            set
            {
                this.titlecontent = value;
                FirePropertyChanged(() => this.TitleContent);
            }
        }

        public string Txt_DebugInfoEx
        {
            get { return this.txt_debuginfoex; }
            set
            {
                this.txt_debuginfoex = value;
                FirePropertyChanged(() => this.Txt_DebugInfoEx);
            }
        }

        public string Message
        {
            get { return this.message; }
            set
            {
                this.message = value;
                FirePropertyChanged(() => this.Message);
            }
        }

        public int MaxValue
        {
            get
            {
                return this._maxValue;
            }
            set
            {
                this._maxValue = value;
                FirePropertyChanged(() => this.MaxValue);
            }
        }

        public int NowValue
        {
            get
            {
                return this._nowValue;
            }
            set
            {
                this._nowValue = value;
                FirePropertyChanged(() => this.NowValue);
            }
        }

        public string Speed
        {
            get
            {
                return this.speed;
            }
            set
            {
                this.speed = value;
                FirePropertyChanged(() => this.Speed);
            }
        }

        public string State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
                FirePropertyChanged(() => this.State);
            }
        }

        public string SizeDesc
        {
            get
            {
                return this.sizedesc;
            }
            set
            {
                this.sizedesc = value;
                FirePropertyChanged(() => this.SizeDesc);
            }
        }



        private ICommand closecmd;
        public ICommand CloseCmd
        {
            get
            {
                if (this.closecmd == null)
                {
                    this.closecmd = new RelayCommand(() => OnCloseCmd());
                }
                return this.closecmd;
            }
        }

        private ICommand okcmd;
        public ICommand OkCmd
        {
            get
            {
                if (this.okcmd == null)
                {
                    this.okcmd = new RelayCommand(() => OnSubmit());
                }

                return this.okcmd;
            }
        }

        // 提交
        private void OnSubmit()
        {
            // Only the configured debug file's existence is checked; what gets zipped is the whole
            // trace folder it lives in.
            string debugPath = Config.Instance.GetLoginConfig().TraceInfoPath;
            string debugName = Path.Combine(debugPath, Config.Instance.GetLoginConfig().DeubgTXT);
            if (!File.Exists(debugName))
            {
                Message = "没有选中要反馈的日志文件！";
                return;
            }
            UpLoadLogEntity upentity = new UpLoadLogEntity();
            upentity.Message = Message;
            // When no session user is set, an empty name is used, so the entity and hash can still
            // be built.
            upentity.UserName = C_User.Instance.User == null ? "" : C_User.Instance.User.UserName;
            upentity.Computer = Environment.MachineName;
            upentity.Finsh = false;
            upentity.PreData = Config.Instance.GetLoginConfig().PreData;
            //获得压缩文件
            string hashCode = EncodeUtility.GetMD5(Message + upentity.UserName + upentity.Computer + DateTime.Now + DateTime.Now.Millisecond);
            hashCode = upentity.PreData == "" ? hashCode : upentity.PreData + "/" + hashCode;
            upentity.DebuginfoEx = hashCode;
            string path = Config.Instance.GetLoginConfig().SMBPath;
            // The zip is written to the configured SMB folder as "debugInfoEx_" + hash + ".zip",
            // and the same path and name are reused for the upload.
            string smbname = "debugInfoEx_" + hashCode + ".zip";
            using (FileUtility.SetCulture("zh-CN"))
            {
                var task = Task.Run(() =>
                {
                    try
                    {
                        // Zips debugPath into path under smbname, keeping only entries whose path
                        // contains "logs" or "Logs". A false result ends the task quietly; a
                        // thrown exception is logged first and then ends it.
                        if (!FileService.ZipDirectory(debugPath, path, smbname, "", x => x.Contains("logs") || x.Contains("Logs"), false, ""))
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        MDebug.WriteException("Debug日志压缩文件异常：" + ex);
                        return;
                    }
                });
                RUN<UpLoadLogEntity> result = new RUN<UpLoadLogEntity>();
                result.data = upentity;
                Common.UIFrame.Control.LoadingApi.ShowLoading("Waiting...");
                // The continuation runs on a pool thread, so all overlay and message-box work is
                // packed into result.process and handed to DispatcherUiAction to run on the UI
                // thread.
                task.ContinueWith(delegate (Task R)
                {
                    result.process = delegate ()
                    {
                        Common.UIFrame.Control.LoadingApi.StopLoading();
                        // R.Exception is set only by an exception that escapes the zip task. In
                        // that case, each inner exception is logged, one generic message is shown
                        // and no upload starts.
                        if (R.Exception != null)
                        {
                            foreach (Exception current in R.Exception.InnerExceptions)
                            {
                                MDebug.WriteException(current);
                            }
                            ZMessageBox.Confirm("温馨提示", "遇到未知问题，请重试！", ZMessageBoxStyle.RedButton);
                        }
                        else
                        {
                            // The same token source is given to the overlay, which is shown with
                            // "0%", and to Task.Run, so the upload task and the overlay share one
                            // cancellation token.
                            CancelTokenSource source = new CancelTokenSource();
                            source.tokenSource = new System.Threading.CancellationTokenSource();
                            Common.UIFrame.Control.LoadingApi.ShowLoading("0%", source, true);
                            Task.Run(() =>
                            {
                                try
                                {
                                    // 上传
                                    if (!this.UpLoadFile(Config.Instance.GetLoginConfig().FTPPath, path + "/" + smbname, smbname))
                                    {
                                        this.Message = "FTP：上传文件失败，请重新上传！";
                                        return;
                                    }
                                    else
                                    {
                                        MDebug.WriteDebug("FTP：上传文件成功！" + path + "/" + smbname);
                                        // After a successful upload, the shared token is cancelled
                                        // as well; the finally block then stops the overlay and
                                        // goes back.
                                        source.tokenSource.Cancel();
                                    }                
                                }
                                catch (Exception ex)
                                {
                                    source.tokenSource.Cancel();
                                    // A TaskCanceledException ends quietly with no message box.
                                    // Other exceptions are logged and reported before the finally
                                    // block runs.
                                    if (ex is TaskCanceledException)
                                    {
                                        return;
                                    }
                                    MDebug.WriteException("上传压缩文件异常：" + ex);
                                    ZMessageBox.Confirm("温馨提示", "遇到未知问题，请重试！", ZMessageBoxStyle.RedButton);
                                    return;
                                }
                                finally
                                {
                                    Common.UIFrame.Control.LoadingApi.StopLoading();
                                    NavigationService.GoBack();
                                }
                            }, source.tokenSource.Token);
                        }
                    };
                    base.DispatcherUiAction(result.process);
                });
            }
        }

        /// <summary>
        /// Returns FTPMgr.Upload's result: address is the FTP target, saveName the remote name and
        /// fileNamePath the local zip. Each callback restarts the loading overlay with new text and
        /// sends property changes to the UI thread.
        /// </summary>
        private bool UpLoadFile(string address, string fileNamePath, string saveName)
        {
            return new FTPMgr().Upload(address, saveName, new FileInfo(fileNamePath), delegate (long length, bool complete)
            {
                //计算大小
                string savename = complete ? (saveName + "上传完成！") : ("正在上传" + saveName);
                byte[] data = new byte[] {
                    (byte)(length & 255),
                    (byte)((length >> 8) & 255),
                    (byte)((length >> 16) & 255),
                    (byte)((length >> 24) & 255)
                };
                Common.UIFrame.Control.LoadingApi.StopLoading();
                Common.UIFrame.Control.LoadingApi.ShowLoading("上传中...");
                base.DispatcherUiAction(() => this.SizeDesc = savename);
            }, delegate (long length, long fileLength)
            {
                //上传比例
                Common.UIFrame.Control.LoadingApi.StopLoading();
                // Progress is length as a percentage of fileLength. For example, 512 of 2048 bytes
                // shows "25.00%" on the overlay and sets NowValue to 25, with the integer cast
                // dropping any fraction.
                Common.UIFrame.Control.LoadingApi.ShowLoading((((length * 100.0) / ((double)fileLength))).ToString("N2") + "%");
                base.DispatcherUiAction(() => this.NowValue = (int)((length * 100.0) / ((double)fileLength)));
            }, delegate (long offset)
            {
                //上传速度
                double second = 0.0;
                Common.UIFrame.Control.LoadingApi.StopLoading();
                Common.UIFrame.Control.LoadingApi.ShowLoading("0%");
                base.DispatcherUiAction(() => this.Speed = FileService.GetRate(offset, ref second));
            });
        }

        // 关闭
        private void OnCloseCmd()
        {
            // Closing leaves the screen without zipping or uploading anything.
            NavigationService.GoBack();
        }
    }
}
