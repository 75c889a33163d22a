/*
 * Shows the signed-in user's points history one page at a time, next to their name and balance.
 * The constructor fetches the first page. Every accepted change of CurrentPage fetches that page
 * through LoadLogList (AccountBll.GetAccountTransactionList), which replaces AccountLogList and
 * writes back the total page count and the page number the server returned. ViewLoaded fills the
 * name and balance from the shared session, and CloseCmd returns to the previous view.
 */
using Business;
using Business.Bll;
using Business.Cache;
using Business.Entity;
using Business.Entity.input;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Common.Model;
using Common.UIFrame.View;
using Business.ZMessageBox;
using GalaSoft.MvvmLight.Command;
using System;

namespace Frame.Area.Home.ViewModel
{
    public class AccountLogListViewModel : ViewModelDefault
    {
        /// <summary>
        /// Number of entries requested per page in every log request.
        /// </summary>
        private int perPageSize = 20;
        /// <summary>
        /// One-based page number; it starts at 1 so the constructor's first load asks for the first
        /// page before any total is known.
        /// </summary>
        private int currentPage = 1;
        private int totalPageCount = 0;
        private ObservableCollection<TransactionEntity> accountloglist = new ObservableCollection<TransactionEntity>();
        private string titlecontent = "历史记录";
        private string username;
        private BalanceEntity balanceentity;
        private ICommand closecmd;

        public AccountLogListViewModel()
        {
            LoadLogList();
        }

        public int CurrentPage
        {
            get
            {
                return this.currentPage;
            }
            set
            {
                // A new page is accepted only when it differs from the current one and both the
                // old and new values lie in 1..TotalPageCount. For example, with 5 pages, setting
                // 3 from 1 reloads page 3, while 0, 6 or the same page are ignored and no request
                // is sent.
                if (value != this.currentPage
                    && this.currentPage > 0
                    && this.currentPage <= this.TotalPageCount
                    && value > 0
                    && value <= this.TotalPageCount)
                {
                    this.currentPage = value;
                    // The load runs before the change notification, so bound controls see the new
                    // number only after the list has been replaced.
                    LoadLogList();
                    FirePropertyChanged(() => this.CurrentPage);
                }
            }
        }

        public int TotalPageCount
        {
            get
            {
                return this.totalPageCount;
            }
            set
            {
                this.totalPageCount = value;
                FirePropertyChanged(() => this.TotalPageCount);
            }
        }

        public ObservableCollection<TransactionEntity> AccountLogList
        {
            get
            {
                return this.accountloglist;
            }
            set
            {
                this.accountloglist = value;
                FirePropertyChanged(() => this.AccountLogList);
            }
        }

        public string TitleContent
        {
            get
            {
                return this.titlecontent;
            }
            set
            {
                this.titlecontent = value;
                FirePropertyChanged(() => this.TitleContent);
            }
        }

        public string Username
        {
            get
            {
                return this.username;
            }
            set
            {
                this.username = value;
                FirePropertyChanged(() => this.Username);
            }
        }

        public BalanceEntity BalanceEntity
        {
            get
            {
                return this.balanceentity;
            }
            set
            {
                this.balanceentity = value;
                FirePropertyChanged(() => this.BalanceEntity);
            }
        }

        /// <summary>
        /// Name and balance come from the cached session, not from a request, so they show whatever
        /// C_User held when the view appeared.
        /// </summary>
        public override void ViewLoaded()
        {
            this.Username = AppSession.Account.UserName;
            this.BalanceEntity = AccountInfoCache.Instance.BalanceEntity;
            base.ViewLoaded();
        }

        protected override void PropertyChangedEx(string propertyName)
        {
        }

        public ICommand CloseCmd
        {
            get
            {
                if (this.closecmd == null)
                {
                    this.closecmd = new RelayCommand(OnCloseCmd);
                }
                return this.closecmd;
            }
        }

        private void OnCloseCmd()
        {
            NavigationService.GoBack();
        }

        // 加载日志
        private void LoadLogList()
        {
            try
            {
                // The loading overlay covers the whole request; the finally block stops it whether
                // the call succeeds, fails or throws.
                Common.UIFrame.Control.LoadingApi.ShowLoading("");
                Querying<TransactionQuery> v1api = new Querying<TransactionQuery> { Query = new TransactionQuery() };
                v1api.Size = this.perPageSize;
                v1api.Page = this.currentPage;
                Paging<TransactionEntity> resulttoken = AccountBll.Instance.GetAccountTransactionList(v1api);
                if (resulttoken != null && resulttoken.total > 0)
                {
                    //解析数据
                    this.AccountLogList = new ObservableCollection<TransactionEntity>(resulttoken.Data);
                    // TotalPageCount is assigned before CurrentPage because the CurrentPage setter
                    // checks the value against the total. The setter reloads only on a changed
                    // value, so writing back the page just requested sends no second request.
                    this.TotalPageCount = (resulttoken.total + this.perPageSize - 1) / this.perPageSize;
                    this.CurrentPage = resulttoken.page;
                }
                else
                {
                    //如果不是充值用户 (no points log)
                    if (resulttoken != null)
                    {
                        this.AccountLogList.Clear();
                        // The setter refuses 0, so the page is reset here, with the total.
                        this.TotalPageCount = 0;
                        this.currentPage = 0;
                        FirePropertyChanged(() => this.CurrentPage);

                        return;
                    }
                    ZMessageBox.Confirm("温馨提示", "获取积分日志失败", ZMessageBoxStyle.RedButton);
                }
            }
            catch (Exception)
            {
                // Any exception from building or sending the request ends in a generic message
                // box, and the current list stays as it was.
                ZMessageBox.Confirm("温馨提示", "获取积分日志请求异常", ZMessageBoxStyle.RedButton);
            }
            finally
            {
                Common.UIFrame.Control.LoadingApi.StopLoading();
            }
        }
    }
}
