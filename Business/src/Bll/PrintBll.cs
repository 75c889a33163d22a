/*
 * Wraps a remote API in four singleton client classes: print jobs and print logs, user vehicle
 * archives, user data records, and vehicle photo collection. Every method follows one pattern: it
 * posts its input, or a small anonymous object built from it, through Apis' Post helper to an
 * endpoint path constant of Apis, then checks the response's code. On success it returns the response's
 * Data, true, or a list taken out of a page; on any failure, including a null response, it returns
 * null, false or an empty string. Callers therefore cannot tell a transport failure from a
 * rejected request. The classes hold no mutable state; the only shared context read is the Setting
 * values that Detail adds to its request.
 */
namespace Business.Bll
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Business.bll;
    using Business.Entity;
    using Business.Entity.Car;
    using Business.Entity.print;
    using Common.Model;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Common;
    using System.Configuration;
    using Business.Entity.Print;
    using Business.Entity.print.Data;
    using Business.Entity.UserVersionData;
    using Business.Entity.VehiclePicture;
    using Business.Entity.CarPart;
    using VehiclePicture = Business.Entity.VehiclePicture;

    /// <summary>
    /// Stateless client for the print endpoints; callers reach it through Instance, though no
    /// constructor is declared, so the implicit public one still allows other instances.
    /// </summary>
    public class PrintBll
    {
        public static PrintBll Instance { get { return cache; } }
        /// <summary>
        /// Built once by the static initializer when the class is first used; Instance only returns
        /// this field, so every caller shares one object.
        /// </summary>
        private static readonly PrintBll cache = new PrintBll();

        /// <summary>
        /// Looks up one print log by the id passed in, sent as PrintLogId; the model, exit station
        /// and user ids are read from Setting at call time, so they must be set before this runs.
        /// </summary>
        public PrintLogView Detail(string no)
        {
            var result = Apis.print_detail.Post<PrintLogView>(new { PrintLogId = no,
                ModelId = Setting.modelId,StationId=Setting.stationExitId,
                UserId=Setting.userId});
            // Success needs both a non-null response and a Code equal to Res.Code; a response
            // carrying any other code is handled the same as no response at all.
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 打印环境检测
        /// </summary>
        public bool CheckPrint(printcheckInput input)
        {
            // The reply is read as a plain object, so no payload is used; only the code
            // decides between true and false.
            var result = Apis.print_check.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 提交打印
        /// </summary>
        public string PrintSubmit(printSubmitInput input)
        {
            // The reply's Data is taken as a plain string.
            var result = Apis.print_submit.Post<string>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                // Failure returns an empty string rather than null, so callers should test with
                // string.IsNullOrEmpty, not a null check.
                return "";
            }
        }

        /// <summary>
        /// 提交打印v3接口
        /// </summary>
        public PrintOutput PrintSubmitV3(printSubmitInput input)
        {
            // Takes the same printSubmitInput as PrintSubmit but posts to a separate endpoint and
            // reads the reply as a PrintOutput object; failure gives null instead of an empty
            // string.
            var result = Apis.print_submitV3.Post<PrintOutput>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public CarDataInfo PrintRefactor(RefactorInput input)
        {
            // Posts the refactor input and returns the single CarDataInfo the server sends back.
            var result = Apis.print_refactor.Post<CarDataInfo>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取打印机列表
        /// </summary>
        public List<PrintView> PrintDeviceQuery(PrinterQueryInput input)
        {
            // A null return means the request failed, while an empty list means it succeeded with
            // no printers, so callers should check both cases separately.
            var result = Apis.printDevice_Query.Post<List<PrintView>>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public bool PrintReport(PrintReportInput input)
        {
            // Only the code is checked; the report reply carries nothing the caller receives.
            var result = Apis.print_report.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public Paging<PrintLogView> GetPrintLogViewList(Querying<PrintLogInput> query)
        {
            var result = Apis.printlog.Post<Paging<PrintLogView>>(query);
            // This method and the next two test result.IsOk instead of comparing Code with
            // Res.Code as the methods above do; the two tests are not shown to agree, so keep each
            // method's test as it stands.
            if (result != null && result.IsOk)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public List<Node> GetPrintData(List<string> datas)
        {
            // The code list is sent wrapped in an anonymous object under the property name
            // codeArray, so renaming that property changes what the request carries.
            var result = Apis.printdata.Post<List<Node>>(new { codeArray = datas });
            if (result != null && result.IsOk)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public List<CarDataInfo> GetPrintDown(List<string> ids)
        {
            // The shorthand new { ids } takes its property name from the parameter, so renaming
            // the parameter would also rename the field sent in the request.
            var result = Apis.printdatadownload.Post<List<CarDataInfo>>(new { ids });
            if (result != null && result.IsOk)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Client for a user's vehicle archives: saving and publishing archives, searching cars, and
    /// moving them through audit, publish, listing and delete states, with one endpoint per
    /// transition.
    /// </summary>
    public class UserVersionBll
    {
        public static UserVersionBll Instance { get { return cache; } }
        private static readonly UserVersionBll cache = new UserVersionBll();

        public UserVersionArchiveOut UserVersionArchive(UserVersionArchiveInput input) {
            // Saves an archive through the Apis.UserVersionModify endpoint and returns the server's
            // UserVersionArchiveOut, or null on failure.
            var result = Apis.UserVersionModify.Post<UserVersionArchiveOut>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 修改系统公共车档案
        /// </summary>
        public UserVersionArchiveOut UserVersionSysPublic(UserVersionArchiveInput input)
        {
            var result = Apis.UserVersionSysfilePublic.Post<UserVersionArchiveOut>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 修改个人档案，并发公共
        /// </summary>
        public UserVersionArchiveOut UserVersionNewPublic(UserVersionArchiveInput input)
        {
            var result = Apis.UserVersionSaveNew.Post<UserVersionArchiveOut>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public bool EvveNorModify(UserVersionArchiveInput input) {
            // The reply is read as UserVersionArchiveOut but then discarded; only the code decides
            // the bool result, unlike UserVersionArchive, which returns the object.
            var result = Apis.EvveNorModify.Post<UserVersionArchiveOut>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public List<UserVersionData> GetUserVersionList(Querying<UserVersionSearchInput> query) {
            // The whole query is posted, yet the reply is read as a plain list, not a Paging
            // wrapper, so no totals reach the caller.
            var result = Apis.UserVersionSearch.Post<List<UserVersionData>>(query);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 通过md5查询车辆
        /// </summary>
        /// <param name="md5list">车辆md5列表</param>
        /// <returns>查到的车辆，失败返回null</returns>
        public List<CarDataInfo> SeachEvveNorDataByDevice(List<string> md5list)
        {
            // The md5 list itself is the request body, not wrapped in an object as the code list
            // in GetPrintData is.
            var result = Apis.UserVersionDownload.Post<List<CarDataInfo>>(md5list);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 查询车辆（v3接口）
        /// </summary>
        /// <param name="inputs">车辆数据</param>
        /// <param name="payAction">失败时以第一条数据调用</param>
        /// <returns>查到的车辆，失败返回null</returns>
        public List<CarDataInfo> SeachEvveNorDataByDeviceV3(List<UserVersionData> inputs, Action<UserVersionData> payAction = null)
        {
            var result = Apis.UserVersionDownloadV3.Post<List<CarDataInfo>>(inputs);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                // The callback runs before null is returned and receives the first input; an empty
                // list makes FirstOrDefault yield null for it, and when no callback was given the
                // ?. operator skips the call.
                payAction?.Invoke(inputs.FirstOrDefault());
                return null;
            }
        }
        /// <summary>
        /// 发布取消
        /// </summary>
        public bool EvveNorPublishCancel(VehiclePicture.AuditInput input)
        {
            // Each transition method from here on has one shape: post the AuditInput to that
            // transition's own Apis endpoint and report pass or fail from the code alone.
            var result = Apis.EvveNorPublishCancel.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 发布
        /// </summary>
        public bool EvveNorPublish(VehiclePicture.AuditInput input)
        {
            // Publishing and its cancel above differ only in the endpoint; the same AuditInput
            // shape serves both.
            var result = Apis.EvveNorPublish.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 审核取消
        /// </summary>
        public bool EvveNorAuditcancel(VehiclePicture.AuditInput input)
        {
            var result = Apis.EvveNorAuditcancel.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 审核
        /// </summary>
        public bool EvveNorAudit(VehiclePicture.AuditInput input)
        {
            // Audit and its cancel above follow the same pattern as the publish pair.
            var result = Apis.EvveNorAudit.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 上架
        /// </summary>
        public bool EvveNorOnline(VehiclePicture.AuditInput input)
        {
            // Listing and delisting below share the same AuditInput payload, so one input object
            // can be reused for either call.
            var result = Apis.EvveNorOnline.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 下架
        /// </summary>
        public bool EvveNorOffline(VehiclePicture.AuditInput input)
        {
            var result = Apis.EvveNorOffline.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        public bool EvveNorDel(VehiclePicture.AuditInput input)
        {
            // The plain delete and the audit-stage and publish-stage deletes below each post to a
            // separate endpoint, so the caller chooses the one that fits the record's current
            // stage.
            var result = Apis.EvveNorDel.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 审核删除
        /// </summary>
        public bool EvveNorAuditDel(VehiclePicture.AuditInput input)
        {
            var result = Apis.EvveNorAuditDel.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 发布删除
        /// </summary>
        public bool EvveNorPublishDel(VehiclePicture.AuditInput input)
        {
            var result = Apis.EvveNorPublishDel.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Client for user data records: paged listing, add, modify, removal by id, and lookups by code
    /// or id.
    /// </summary>
    public class UserDataBll
    {
        public static UserDataBll Instance { get { return cache; } }
        private static readonly UserDataBll cache = new UserDataBll();

        public Paging<UserDataView> GetUserDataViewList(Querying<UserDataQueryInput> query)
        {
            // Returns the whole Paging object, so callers keep its paging fields, unlike
            // VehiclePictureBll, which returns only the list.
            var result = Apis.userdataview.Post<Paging<UserDataView>>(query);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public ArchiveEntity UserDataAdd(UserDataInput input)
        {
            // Add and modify take the same UserDataInput and both return the resulting
            // ArchiveEntity, or null on failure; they differ only in the endpoint.
            var result = Apis.userdataadd.Post<ArchiveEntity>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public ArchiveEntity UserDataModify(UserDataInput input)
        {
            var result = Apis.userdatamodify.Post<ArchiveEntity>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public List<Node> GetUserData(List<string> datas)
        {
            // Same codeArray wrapping as GetPrintData, with IsOk as the success test, but against
            // the user data endpoint.
            var result = Apis.userdataasset.Post<List<Node>>(new { codeArray = datas });
            if (result != null && result.IsOk)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public List<CarDataInfo> GetUserDataDownLoad(List<string> ids)
        {
            // Same ids wrapping and IsOk test as GetPrintDown, sent to the user data download
            // endpoint.
            var result = Apis.userdatadownload.Post<List<CarDataInfo>>(new { ids });
            if (result != null && result.IsOk)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }

        public bool UserDataRemove(string[] arrstr) {
            
            // The array is sent under the name ids; the reply is typed as ArchiveEntity but only
            // its code is used. An empty array is still posted, and the result then depends on the
            // server.
            var result = Apis.userdataremove.Post<ArchiveEntity>(new { ids = arrstr });
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }
    /// <summary>
    /// Client for vehicle photo collection: listing photos and parts, adding photos, auditing and
    /// publishing them with their cancels, deleting at each stage, and fetching photo details.
    /// </summary>
    public class VehiclePictureBll
    {
        public static VehiclePictureBll Instance { get { return cache; } }
        private static readonly VehiclePictureBll cache = new VehiclePictureBll();

        public List<VehiclePictureEntity> GetVehiclePictureList(Querying<VehiclePictureInput> query)
        {
            // The reply arrives as a Paging wrapper, but only its list is passed on.
            var result = Apis.GetVehiclePictureList.Post<Paging<VehiclePictureEntity>>(query);
            if (result != null && result.Code == Res.Code)
            {
                // Paging totals are dropped here; a success response must carry Data, because list
                // is read without a null check.
                return result.Data.list;
            }
            else
            {
                return null;
            }
        }
        public bool AddVehiclePicture(AddPhotoInput input)
        {
            // The reply is deserialized as AddPhotoOut, yet only the code decides the result, so
            // any returned photo data is not passed back.
            var result = Apis.AddVehiclePhoto.Post<AddPhotoOut>(input);
            if (result != null && result.Code == Res.Code)
            { 
            
                return true;

            }
            else {

                return false;
            
            }
          
        }


        public List<CarPartInfo> GetPartList(Querying<dataInput> query)
        {
            // The parts query unwraps its page the same way as GetVehiclePictureList, with the
            // same need for Data on success.
            var result = Apis.GetParts.Post<Paging<CarPartInfo>>(query);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data.list;
            }
            else
            {
                return null;
            }


        }

        /// <summary>
        /// 车辆图片采集审核图片删除
        /// </summary>
        /// <param name="ids"></param>
        public bool DelPhoto(string[] ids)
        {
            // Takes raw ids wrapped as ids, whereas the three stage-specific deletes below take an
            // AuditInput; each posts to its own endpoint.
            var result = Apis.DeleteVehiclePhoto.Post<object>(new { ids });
            if (result != null && result.Code == Res.Code)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 车辆图片采集待审核图片删除
        /// </summary>
        public bool VehicleBeforeAuditPhotoDelete(AuditInput input)
        {
            // The before-audit, after-audit and after-publish deletes differ only in their
            // endpoint; choose the one matching the photo's current stage.
            var result = Apis.VehicleBeforeAuditPhotoDelete.Post<object>(input);
            if (result != null && result.Code == Res.Code)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 车辆图片采集审核完成图片删除
        /// </summary>
        public bool VehicleAuditPhotoDelete(AuditInput input)
        {
            var result = Apis.VehicleAuditPhotoDelete.Post<object>(input);
            if (result != null && result.Code == Res.Code)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 车辆图片采集发布完成图片删除
        /// </summary>
        public bool VehicleAuditpublishDelete(AuditInput input)
        {
            var result = Apis.VehicleAuditpublishDelete.Post<object>(input);
            if (result != null && result.Code == Res.Code)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 审核结果
        /// </summary>
        public bool AuditPhoto(AuditInput input) {
            // Sends the audit result; the cancel, publish and publish-cancel methods below post
            // the same AuditInput shape to their own endpoints.
            var result = Apis.AuditVehiclePhoto.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 撤销审核结果
        /// </summary>
        public bool AuditCancelPhoto(AuditInput input) {
            var result = Apis.AuditCancelVehiclePhoto.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 发布相片
        /// </summary>
        public bool PublishPhoto(AuditInput input) {
            var result = Apis.publishVehiclePhoto.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 取消发布相片
        /// </summary>
        public bool publishCancelVehiclePhoto(AuditInput input) {
            var result = Apis.publishCancelVehiclePhoto.Post<object>(input);
            if (result != null && result.Code == Res.Code)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public PhotoData GetVehiclePictureInfo(PhotoDownLoadInput input) {
            // Returns the PhotoData the server gives for the download input, or null when the
            // request fails or is rejected.
            var result = Apis.GetVehiclePictureInfo.Post<PhotoData>(input);
            if (result != null && result.Code == Res.Code)
            {
                return result.Data;
            }
            else
            {
                return null;
            }
        }
    }
}
