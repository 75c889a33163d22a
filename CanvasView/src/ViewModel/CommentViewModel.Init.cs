/*
 * The other half of CommentViewModel: Init creates the dialog's commands (submit, propose while
 * print numbers are known, close) and the close helpers its handlers call. CommentService hands a
 * comment to CommentBll: on a pattern file of the car catalogue (source type 0), a print record (1)
 * or a shared user version (2); a save without grade goes to the file or the print record. The
 * wait splash is the busy cover (LoadingApi), the error view the client's message box.
 */
using Business.Bll;
using Business.Entity.Comment.input;
using Common;
using Common.UIFrame.Control;
using GalaSoft.MvvmLight.CommandWpf;
using System;

namespace CanvasView.ViewModel
{
    public partial class CommentViewModel
    {
        private void Init()
        {
            this.submitcmd = new RelayCommand(OnCommentSubmit, CheckSubmit);
            this.proposecmd = new RelayCommand(OnPropose, CheckPropose);
            this.closecmd = new RelayCommand(OnClose);
        }

        /// <summary>
        /// A comment was saved (the save paths set it).
        /// </summary>
        public bool IsSaved { get; set; }

        /// <summary>
        /// The window the error view opens over.
        /// </summary>
        public object OwnerView { get; set; }

        /// <summary>
        /// Runs a command's work on the UI thread.
        /// </summary>
        private void CloseRequest(Action action)
        {
            DispatcherUiAction(action);
        }

        /// <summary>
        /// Closes the dialog: Ok as DialogResult true, Cancel as false.
        /// </summary>
        private void Close(GeneralEnumerate.ViewResult result)
        {
            Close(result == GeneralEnumerate.ViewResult.Ok);
        }
    }

    public static class GeneralEnumerate
    {
        public enum ViewResult { Ok, Cancel }
    }

    internal static class CommentService
    {
        /// <summary>
        /// Submits a comment with its grade on the target of the source type; false when the
        /// server refused it (mess stays empty: CommentBll gives no reason).
        /// </summary>
        public static bool SubmitComment(string id, string content, string grade, int sourcetype, ref string mess)
        {
            int value;
            return Submit(id, content, int.TryParse(grade, out value) ? value : 0, sourcetype);
        }

        public static bool SaveComment(string id, string content)
        {
            return Submit(id, content, 0, 0);
        }

        public static bool SavePrintComment(string id, string content)
        {
            return Submit(id, content, 0, 1);
        }

        private static bool Submit(string id, string content, int grade, int sourcetype)
        {
            var input = new CommentPrintInput { content = content, grade = grade };
            string result;
            if (sourcetype == 1)
            {
                input.printid = id;
                result = CommentBll.Instance.CommentPrintSubmit(input);
            }
            else if (sourcetype == 2)
            {
                input.evvenorId = id;
                result = CommentBll.Instance.CommentEvvenorSubmit(input);
            }
            else
            {
                input.fileid = id;
                result = CommentBll.Instance.CommentFileSubmit(input);
            }
            return result != "false";
        }
    }

    internal static class SplashControlOperater
    {
        public static void CloseWaitSplash()
        {
            LoadingApi.StopLoading();
        }
    }

    internal static class ExceptionViewControlOperater
    {
        public static void OpenExceptionView(object owner, int code)
        {
            MessageService.Show(LangRD.R_CanvasView("comment_Failed") + " (" + code + ")");
        }

        public static void OpenExceptionViewWithText(object owner, string text)
        {
            MessageService.Show(text);
        }
    }
}
