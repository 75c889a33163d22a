/*
 * Queries vehicle data from the service centre: filter trees, paged car lists with photo counts,
 * searches, and downloads by device. The two filter queries try up to three times, pausing half a
 * second only before the second try, and show an error message if all three fail. The paged
 * queries show that message after one failure. Every method returns the service data on success
 * and null on failure, so callers must check for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Business.Cache;
using Business.Entity;
using Business.Entity.Car;
using Business.Entity.Customer;
using Common;
using Common.UIFrame.Core;
using Common.Model;
using System.Windows.Controls;
using System.Threading;
using Common.Session;

namespace Business.Bll
{
    public class CarBll
    {
        private static readonly CarBll cache = new CarBll();

        public static CarBll Instance => cache;

        public CarBll()
        {
        }

        public List<Node> CarFilterQuery(CarQuery query)
        {
            // A blank Dosname sets Car to null on the caller's own query object before the call,
            // so the change stays on that object afterwards.
            if (String.IsNullOrWhiteSpace(query.Dosname))
                query.Car = null;
            var result = Apis.CARFilter.Post<List<Node>>(query);
            if (result.Rel)
            {
                return result.Data;
            }
            else
            {
                // Blocks the calling thread for 500 ms; on the UI thread the window does not
                // respond during that time.
                Thread.Sleep(500);
                result = Apis.CARFilter.Post<List<Node>>(query);
                if (result.Rel)
                {
                    return result.Data;
                }

                // The third try follows the second one with no pause.
                result = Apis.CARFilter.Post<List<Node>>(query);
                if (result.Rel) return result.Data;
                MxMessageBox.Show("BG529", isShowCancel: true);
            }

            return null;
        }

        /// <summary>
        /// photos is set to zero first so that it has a value on failure; on success it takes the
        /// page's Photos count.
        /// </summary>
        public List<CarDataView> CarDataViewQuery(Querying<CarQuery> query, out int photos)
        {
            photos = 0;
            var result = Apis.CarData_View.Post<CarPaging<CarDataView>>(query);
            if (result.Rel)
            {
                CarPaging<CarDataView> content = result.Data;
                photos = content.Photos;
                return content.Cars;
            }

            // Returns null whatever button the user picks in the message.
            MessageBoxResult msgResult = MxMessageBox.Show("BG529", isShowCancel: true, isShowSnackbar: true);
            return null;
        }

        public List<Node> SeachCarData(List<CarDataView> listcardata)
        {
            var result = Apis.CarData_Asset.Post<List<Node>>(listcardata);
            if (result.Rel)
            {
                return result.Data;
            }

            return null;
        }

        public List<CarDataInfo> SeachCarDataByDevice( List<string> md5list )
        {
                // After a successful search, the first hash in the list is registered as a device;
                // that call's result does not affect what is returned.
                var result = Apis.CarData_AssetByDevice.Post<List<CarDataInfo>>(md5list);
                if (result.Rel)
                {
                    var addDeviceResult = Apis.Car_AddDevice.Post<object>(new { md5 = md5list[0] });
                    return result.Data;
                }

            return null;
        }
        public List<CarDataInfo> DownloadCarDataByDevice(List<string> ids)
        {
            Result<List<CarDataInfo>> result = Apis.CarData_AssetDownloadByDevice.Post<List<CarDataInfo>>(ids);
            if (result.Rel)
            {
                return result.Data;
            }

            return null;
        }


        /// <summary>
        /// As UserVersionBll.SeachEvveNorDataByDeviceV3: a refused download hands the first car to
        /// payAction (the payment window) and returns null.
        /// </summary>
        public List<CarDataInfo> DownloadCarDataByDeviceV3(List<CarDataView> inputs, Action<CarDataView> payAction = null)
        {
            Result<List<CarDataInfo>> result = Apis.CarData_AssetDownloadByDeviceV3.Post<List<CarDataInfo>>(inputs);
            if (result.Rel)
            {
                return result.Data;
            }

            payAction?.Invoke(inputs.FirstOrDefault());
            return null;
        }

        /// <summary>
        /// Uses the same three-try pattern as CarFilterQuery, but calls the V3 filter.
        /// </summary>
        public List<Node> CarFilterV3(CarQuery query)
        {
            if (String.IsNullOrWhiteSpace(query.Dosname))
                query.Car = null;
            var result = Apis.Car_FilterV3.Post<List<Node>>(query);
            if (result.Rel)
            {
                return result.Data;
            }
            else
            {
                Thread.Sleep(500);
                result = Apis.Car_FilterV3.Post<List<Node>>(query);
                if (result.Rel)
                {
                    return result.Data;
                }

                result = Apis.Car_FilterV3.Post<List<Node>>(query);
                if (result.Rel) return result.Data;
                MxMessageBox.Show("BG529", isShowCancel: true);
            }

            return null;
        }

        /// <summary>
        /// V3 form of CarDataViewQuery, with the same photos handling and error message.
        /// </summary>
        public List<CarDataView> CarDataV3(Querying<CarQuery> query, out int photos)
        {
            photos = 0;
            var result = Apis.Car_DataV3.Post<CarPaging<CarDataView>>(query);
            if (result.Rel)
            {
                CarPaging<CarDataView> content = result.Data;
                photos = content.Photos;
                return content.Cars;
            }

            MessageBoxResult msgResult = MxMessageBox.Show("BG529", isShowCancel: true, isShowSnackbar: true);
            return null;
        }
    }
}
