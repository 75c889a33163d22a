/*
 * One page of a paged reply: {"total":n,"page":p,"size":s,"list":[...]}. The Bll files read the
 * entries as list (print, photo and part pages) or as Data (the transaction page); the pagers of
 * the data areas count their pages from total.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Model
{
    public class Paging<T>
    {
        public int total { get; set; }

        public int page { get; set; }

        public int size { get; set; }

        public List<T> list { get; set; }

        [JsonIgnore]
        public List<T> Data { get => list; set => list = value; }
    }
}
