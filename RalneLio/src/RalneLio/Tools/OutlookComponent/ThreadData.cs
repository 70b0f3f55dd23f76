/*
 * Holds a folder path, paging control, data table and integer count as plain public fields.
 */
using System.Runtime.CompilerServices;
#pragma warning disable CS8019
using PrinoVex.Gadgets;
using GalneVan;
using System.Data;
using System.Windows.Forms;
using Logger;
using System.Data.SqlClient;
#pragma warning restore CS8019

namespace RalneLio.Tools.OutlookComponent
{
    internal class ThreadData

    {
        public string f_strFolderPath;
        public PrinoVex.Gadgets.PagingControl f_PagingCntrlObj;
        public DataTable f_datatable;
        public int filecnt;
    }
}
