/*
 * Loading a ComboBoxGroup from its data. ComboDataLoad reads the bound items again and hands them,
 * as a DataSet with one table of Id, Name and Value columns, to InitilData: at once when there are
 * items, else as soon as items arrive. UpdateBrandComboBox shows the rows of such a DataSet (the
 * binding stays in place), SetSelectedItem selects the item with that name (or value, or id).
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using Common.Model;

namespace SKIN.BaseControl
{
    public partial class ComboBoxGroup
    {
        private bool dataLoadPending;

        public event Action<object> InitilData;

        public void ComboDataLoad()
        {
            GetBindingExpression(ItemsSourceProperty)?.UpdateTarget();
            dataLoadPending = true;
            OnDataArrived(ItemsSource);
        }

        public void UpdateBrandComboBox(DataSet dataset)
        {
            SetCurrentValue(ItemsSourceProperty, dataset.Tables[0].Rows.Cast<DataRow>()
                .Select(r => new Node { Id = r["Id"] as string, Name = r["Name"] as string, Value = r["Value"] as string }).ToList());
        }

        public void SetSelectedItem(string name)
        {
            SelectedItem = Items.OfType<Node>().FirstOrDefault(n => n.Name == name)
                ?? Items.OfType<Node>().FirstOrDefault(n => n.Value == name || n.Id == name);
        }

        /// <summary>
        /// Raises the load ComboDataLoad waits for, once the first items have arrived.
        /// </summary>
        private void OnDataArrived(IEnumerable items)
        {
            if (dataLoadPending && items != null && items.Cast<object>().Any())
            {
                dataLoadPending = false;
                InitilData?.Invoke(ToDataSet(items));
            }
        }

        private static DataSet ToDataSet(IEnumerable items)
        {
            var table = new DataTable("Brand");
            table.Columns.Add("Id");
            table.Columns.Add("Name");
            table.Columns.Add("Value");
            foreach (var n in items.OfType<Node>())
                table.Rows.Add(n.Id, n.Name, n.Value);
            var dataset = new DataSet();
            dataset.Tables.Add(table);
            return dataset;
        }
    }
}
