/*
 * Packs the local logs into a zip and sends it to the cloud's file endpoint while showing progress
 * on screen. OnSubmit first checks that today's log file exists, then builds the log record
 * (LogInput) and a unique zip name and zips the logs of the client's folder on a worker task. Back
 * on the UI thread, it starts a second, cancellable task that calls UpLoadFile and, once the file
 * is taken, records the upload with LogBll.UpLoadLog and navigates back. UpLoadFile passes three
 * callbacks to FTPMgr.Upload that update SizeDesc, NowValue and Speed through DispatcherUiAction
 * and swap the loading overlay text. A failed zip or upload stops the overlay and stays on the
 * view with its message.
 */
using Business;
using Business.Entity.Log;
using Common.Http;
using Business.ZMessageBox;
using Common;
using Common.UIFrame.View;
using Core.Security.Cryptography;
using GalaSoft.MvvmLight.Command;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;
using System.Windows;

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
            // Only today's log file's existence is checked; what gets zipped is every log in the
            // client's folder the log folder lives in.
            string debugPath = Path.GetDirectoryName(LogHelper.LogDirectory);
            string debugName = Path.Combine(LogHelper.LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log");
            if (!File.Exists(debugName))
            {
                Message = "没有选中要反馈的日志文件！";
                return;
            }
            LogInput upentity = new LogInput();
            upentity.message = Message;
            // When no session user is set, an empty name is used, so the entity and hash can still
            // be built.
            upentity.UserName = AppSession.Account.UserName ?? "";
            upentity.device = Environment.MachineName;
            upentity.version = Frame.Service.AppVersionService.CurrentVersion;
            //获得压缩文件
            string hashCode = Hashing.MD5(Message + upentity.UserName + upentity.device + DateTime.Now + DateTime.Now.Millisecond);
            upentity.no = hashCode;
            string path = Path.Combine(debugPath, "Upload");
            // The zip is written to the client's Upload folder as "debugInfoEx_" + hash + ".zip",
            // and the same path and name are reused for the upload.
            string smbname = "debugInfoEx_" + hashCode + ".zip";
            {
                var task = Task.Run(() =>
                {
                    try
                    {
                        // Zips debugPath into path under smbname, keeping only entries whose path
                        // contains "logs" or "Logs". A zip with no entry, or a thrown exception
                        // (logged first), ends the task with false.
                        Directory.CreateDirectory(path);
                        var files = Directory.GetFiles(debugPath, "*", SearchOption.AllDirectories)
                            .Select(f => f.Substring(debugPath.Length + 1)).Where(x => x.Contains("logs") || x.Contains("Logs")).ToList();
                        using (var zip = ZipFile.Open(Path.Combine(path, smbname), ZipArchiveMode.Create))
                            files.ForEach(x => zip.CreateEntryFromFile(Path.Combine(debugPath, x), x.Replace('\\', '/')));
                        return files.Count > 0;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error("Debug日志压缩文件异常：", ex);
                        return false;
                    }
                });
                Common.UIFrame.Control.LoadingApi.ShowLoading("Waiting...");
                // The continuation runs on a pool thread, so all overlay and message-box work is
                // handed to DispatcherUiAction to run on the UI thread.
                task.ContinueWith(delegate (Task<bool> R)
                {
                    base.DispatcherUiAction(delegate ()
                    {
                        Common.UIFrame.Control.LoadingApi.StopLoading();
                        // A zip that failed (or holds no log) is not uploaded: one generic message
                        // is shown and no upload starts.
                        if (!R.Result)
                        {
                            ZMessageBox.Confirm("温馨提示", "遇到未知问题，请重试！", ZMessageBoxStyle.RedButton);
                        }
                        else
                        {
                            // The same token source is given to the overlay, which is shown with
                            // "0%", and to Task.Run, so the upload task and the overlay share one
                            // cancellation token.
                            CancellationTokenSource source = new CancellationTokenSource();
                            Common.UIFrame.Control.LoadingApi.ShowLoading("0%", source, true);
                            Task.Run(() =>
                            {
                                try
                                {
                                    // 上传
                                    if (!this.UpLoadFile(Apis.GetUrl(Apis.upload), Path.Combine(path, smbname), smbname))
                                    {
                                        this.Message = "FTP：上传文件失败，请重新上传！";
                                        return;
                                    }
                                    else
                                    {
                                        LogHelper.Debug("FTP：上传文件成功！" + path + "/" + smbname);
                                        // The upload is recorded with its zip's hash; the shared
                                        // token is cancelled as well and the view goes back.
                                        Business.Bll.LogBll.Instance.UpLoadLog(upentity);
                                        source.Cancel();
                                        NavigationService.GoBack();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    source.Cancel();
                                    // A TaskCanceledException ends quietly with no message box.
                                    // Other exceptions are logged and reported before the finally
                                    // block runs.
                                    if (ex is TaskCanceledException)
                                    {
                                        return;
                                    }
                                    LogHelper.Error("上传压缩文件异常：", ex);
                                    ZMessageBox.Confirm("温馨提示", "遇到未知问题，请重试！", ZMessageBoxStyle.RedButton);
                                    return;
                                }
                                finally
                                {
                                    Common.UIFrame.Control.LoadingApi.StopLoading();
                                }
                            }, source.Token);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Returns FTPMgr.Upload's result: address is the upload endpoint, saveName the remote name and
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
                //上传速度 (bytes a second)
                Common.UIFrame.Control.LoadingApi.StopLoading();
                Common.UIFrame.Control.LoadingApi.ShowLoading("0%");
                base.DispatcherUiAction(() => this.Speed = (offset / 1024.0).ToString("N1") + " KB/s");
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
