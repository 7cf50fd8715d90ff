// Stand-in for the maker's shared library clsCommDB (database access, messages and the
// CSV/PDF file dialog and line writer). Only the members that MT0708 calls, doing the real work.
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Npgsql;

namespace clsCommDB
{
    public class mclsCommDB
    {
        public NpgsqlConnection mConnection;
        public string mstrMsg_1 = "";
        public string mstrCSV_Write_Title = "";
        public string mstrCSV_Write_Path = "";
        public string mstrCSV_Write_Name = "";
        public string mstrCSV_Write_Filter = "";
        public string mstrCSV_Write_Filter_Chk = "";
        public string mstrCSV_Write_File_Name = "";
        public int mintCSV_Write_Status;

        public mclsCommDB(string strConnection)
        {
            mConnection = new NpgsqlConnection(strConnection);
            mConnection.Open();
        }

        /// <summary>Runs one query; values go in as @p0, @p1, ...</summary>
        public DataTable FncGET_Table(string strSQL, params object[] objValue)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(strSQL, mConnection))
            {
                for (int i = 0; i < objValue.Length; i++)
                {
                    cmd.Parameters.AddWithValue("p" + i, objValue[i]);
                }
                DataTable dtb = new DataTable();
                new NpgsqlDataAdapter(cmd).Fill(dtb);
                return dtb;
            }
        }

        /// <summary>The first message numbered from intFrom to intTo into mstrMsg_1; false when none.</summary>
        public bool FncGET_MSG(int intFrom, int intTo)
        {
            DataTable dtb = FncGET_Table("SELECT MSG FROM M_MSG WHERE MSG_NO BETWEEN @p0 AND @p1 ORDER BY MSG_NO", intFrom, intTo);
            if (dtb.Rows.Count == 0)
            {
                return false;
            }
            mstrMsg_1 = dtb.Rows[0]["MSG"].ToString();
            return true;
        }

        /// <summary>
        /// Save dialog. mintCSV_Write_Status: 0 chosen, 1 cancelled, 2 write-protected, 9 error.
        /// </summary>
        public void pfcCSV_Write_Main()
        {
            try
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Title = mstrCSV_Write_Title;
                    dlg.InitialDirectory = mstrCSV_Write_Path;
                    dlg.FileName = mstrCSV_Write_Name;
                    dlg.Filter = mstrCSV_Write_Filter;
                    dlg.OverwritePrompt = false;
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        mintCSV_Write_Status = 1;
                        return;
                    }
                    string strFile = dlg.FileName;
                    if (!strFile.EndsWith(mstrCSV_Write_Filter_Chk, StringComparison.OrdinalIgnoreCase))
                    {
                        strFile += mstrCSV_Write_Filter_Chk;
                    }
                    mstrCSV_Write_File_Name = strFile;
                    mstrCSV_Write_Path = Path.GetDirectoryName(strFile);
                    bool blnReadOnly = File.Exists(strFile) && (File.GetAttributes(strFile) & FileAttributes.ReadOnly) != 0;
                    mintCSV_Write_Status = blnReadOnly ? 2 : 0;
                }
            }
            catch (Exception)
            {
                mintCSV_Write_Status = 9;
            }
        }

        /// <summary>
        /// Writes one CRLF line (Shift_JIS) to the chosen file; a line that ends in CRLF already
        /// gets none added. blnAppend false starts the file.
        /// </summary>
        public bool pfcCSV_Write_Item(string strPGMID, bool blnAppend, string strLine)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(mstrCSV_Write_File_Name, blnAppend, Encoding.GetEncoding("shift_jis")))
                {
                    sw.Write(strLine.EndsWith("\r\n") ? strLine : strLine + "\r\n");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
