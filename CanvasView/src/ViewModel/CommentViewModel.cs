/*
 * Collects a comment's text and grade in bindable properties and turns the dialog's commands into
 * service calls that submit, save or mark a record, then close the dialog with a result. Submit,
 * propose and close each run their work inside CloseRequest. A successful call closes with Ok. A
 * failed call shuts the wait splash, opens an error view over OwnerView and leaves the dialog
 * open. CommentType, Type, sourcetype and ucarid should be set before a command runs, because they
 * choose which service call is made and which record it targets.
 */
using Common.UIFrame;
using Common.UIFrame.View;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CanvasView.ViewModel
{
    public partial class CommentViewModel : ViewModelDefault
    {
        public CommentViewModel()
        {
            // Init runs before the caller sets any property, so values Init assigns can be
            // overwritten after construction.
            Init();
        }

        #region Members
        private string titledesc;
        private string partinfo;
        private int commenttype;
        /// <summary>
        /// Passed unchanged to SubmitComment by both submit and propose. It does not pick the save
        /// branch; CommentType decides that.
        /// </summary>
        private int sourcetype; //0 Comment/1 Print
        /// <summary>
        /// A Type of -1 sends OnCommentSubmit down the save path even when CommentType is 0. Any
        /// other value lets a CommentType 0 comment be submitted with its grade.
        /// </summary>
        private int type;
        /// <summary>
        /// Read only by CheckPropose. A null or empty list makes that check fail.
        /// </summary>
        private List<string> printnolist;
        private string fileidvalue;
        private string ucaridvalue;
        private string printidvalue;
        private string modeidvalue;

        /// <summary>
        /// Sent to the service as its decimal string, so 3 becomes "3". Propose ignores it and
        /// always sends "0".
        /// </summary>
        private int grade;
        private string content;

        #region commands defination
        private System.Windows.Input.ICommand submitcmd;
        private System.Windows.Input.ICommand proposecmd;
        private System.Windows.Input.ICommand closecmd;
        #endregion
        #endregion

        #region Properties
        public string TitleDesc
        {
            get { return titledesc; }
            set
            {
                titledesc = value;
                RaisePropertyChanged("TitleDesc");
            }
        }

        public string PartInfo
        {
            get { return partinfo; }
            set
            {
                partinfo = value;
                RaisePropertyChanged("PartInfo");
            }
        }

        public int CommentType
        {
            get { return commenttype; }
            set
            {
                commenttype = value;
                RaisePropertyChanged("CommentType");
            }
        }

        /// <summary>
        /// Unlike the bound properties, SourceType, Type and PrintNoList raise no change
        /// notification, so the view does not refresh when they change after binding.
        /// </summary>
        public int SourceType
        {
            get { return sourcetype; }
            set { sourcetype = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public List<string> PrintNoList
        {
            get { return printnolist; }
            set { printnolist = value; }
        }

        /// <summary>
        /// The string passed to RaisePropertyChanged must match the lowercase property name
        /// exactly, or bindings on fileId, ucarid, printid and modeId will not update.
        /// </summary>
        public string fileId
        {
            get { return fileidvalue; }
            set
            {
                fileidvalue = value;
                RaisePropertyChanged("fileId");
            }
        }

        public string ucarid
        {
            get { return ucaridvalue; }
            set
            {
                ucaridvalue = value;
                RaisePropertyChanged("ucarid");
            }
        }

        public string printid
        {
            get { return printidvalue; }
            set
            {
                printidvalue = value;
                RaisePropertyChanged("printid");
            }
        }

        public string modeId
        {
            get { return modeidvalue; }
            set
            {
                modeidvalue = value;
                RaisePropertyChanged("modeId");
            }
        }

        public int Grade
        {
            get { return grade; }
            set
            {
                grade = value;
                RaisePropertyChanged("Grade");
            }
        }

        public string Content
        {
            get { return content; }
            set
            {
                content = value;
                RaisePropertyChanged("Content");
            }
        }

        public System.Windows.Input.ICommand SubmitCmd
        {
            get
            {
                return submitcmd;
            }
        }

        /// <summary>
        /// Chooses one of three paths. CommentType 0 with Type 2 submits with Grade. CommentType 0
        /// with Type -1 saves through SaveComment. Any non-zero CommentType saves through
        /// SavePrintComment, whatever Type is.
        /// </summary>
        void OnCommentSubmit()
        {
            this.CloseRequest(() =>
            {
                // Trimming first keeps surrounding whitespace away from every service call, and a
                // null Content becomes empty rather than failing on Trim.
                this.Content = this.Content != null ? this.Content.Trim() : "";
                //提交批注
                if (this.CommentType == 0 && this.Type != -1)
                {
                    // SubmitComment fills mess through ref. If it is still empty after a failed
                    // call, a fixed error code is shown instead of the returned text.
                    string mess = "";
                    if (CommentService.SubmitComment(this.ucarid, Content, Grade.ToString(), this.sourcetype, ref mess))
                    {
                        this.Close(GeneralEnumerate.ViewResult.Ok);
                    }
                    else
                    {
                        if (mess == "")
                        {
                            // The wait splash is closed before each error view opens. Returning
                            // without Close leaves the dialog open with its content intact, so the
                            // user can try again.
                            SplashControlOperater.CloseWaitSplash();
                            ExceptionViewControlOperater.OpenExceptionView(OwnerView, 119046);
                            return;
                        }
                        //显示LMS返回的错误信息
                        SplashControlOperater.CloseWaitSplash();
                        ExceptionViewControlOperater.OpenExceptionViewWithText(OwnerView, mess);
                        return;
                    }
                }
                //保存批注
                else
                {
                    if (CommentType == 0)
                    {
                        if (CommentService.SaveComment(this.ucarid, Content))
                        {
                            // IsSaved is set only on the two save paths. Submit and propose close
                            // with Ok but leave it unchanged.
                            IsSaved = true;
                            this.Close(GeneralEnumerate.ViewResult.Ok);
                        }
                        else
                        {
                            SplashControlOperater.CloseWaitSplash();
                            ExceptionViewControlOperater.OpenExceptionView(OwnerView, 119046);
                        }
                    }
                    else
                    {
                        if (CommentService.SavePrintComment(this.ucarid, Content))
                        {
                            IsSaved = true;
                            this.Close(GeneralEnumerate.ViewResult.Ok);
                        }
                        else
                        {
                            SplashControlOperater.CloseWaitSplash();
                            ExceptionViewControlOperater.OpenExceptionView(OwnerView, 119046);
                        }
                    }
                }
            });
        }

        public System.Windows.Input.ICommand ProposeCmd
        {
            get
            {
                return proposecmd;
            }
        }

        /// <summary>
        /// Marks the item as wrong by submitting with grade "0" regardless of Grade, and sends
        /// Content untrimmed. When CommentType is not 0, nothing runs and the dialog stays open.
        /// </summary>
        void OnPropose()
        {
            this.CloseRequest(() =>
            {
                //标记为错误
                if (this.CommentType == 0)
                {
                    string mess = "";
                    if (CommentService.SubmitComment(this.ucarid, Content, "0", this.sourcetype, ref mess))
                    {
                        this.Close(GeneralEnumerate.ViewResult.Ok);
                    }
                    else
                    {
                        if (mess == "")
                        {
                            SplashControlOperater.CloseWaitSplash();
                            ExceptionViewControlOperater.OpenExceptionView(OwnerView, 119046);
                            return;
                        }
                        //显示LMS返回的错误信息
                        SplashControlOperater.CloseWaitSplash();
                        ExceptionViewControlOperater.OpenExceptionViewWithText(OwnerView, mess);
                        return;
                    }
                }
            });
        }


        // Pre-check propose button availability.
        bool CheckPropose()
        {
            // Returns true only for a non-null list with at least one entry. For example, an empty
            // list gives false.
            if (this.PrintNoList != null && this.PrintNoList.Count > 0)
            {
                return true;
            }

            return false;
        }

        public System.Windows.Input.ICommand CloseCmd
        {
            get
            {
                return closecmd;
            }
        }

        void OnClose()
        {
            // Closes with Cancel, so no service call runs and IsSaved keeps whatever value it had.
            this.CloseRequest(() =>
            {
                this.Close(GeneralEnumerate.ViewResult.Cancel);
            });
        }
        #endregion

        #region ViewModelDefault

        /// <summary>
        /// Both view lifecycle hooks are empty, so loading and unloading the view change no state
        /// here.
        /// </summary>
        public override void ViewLoaded()
        {
        }
        public override void ViewUnLoaded()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>        
        /// This method checks whether Submit button available         
        /// </summary>
        /// <returns></returns>
        bool CheckSubmit()
        {
            // Always ends as true, so Submit never depends on Content being filled. An empty or
            // whitespace-only Content is trimmed to empty and still sent.
            bool result = false;

            // DISABLE Logic of Content empty.
            result = true;

            return result;
        }

        #endregion
    }
}
