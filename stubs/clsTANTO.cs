// Stand-in for the maker's shared staff check (担当者チェック): looks the staff member up in M_TANTO.
using System.Data;

namespace clsTANTO
{
    public class mclsTANTO
    {
        public int mintKAISYA;
        public long mlngCD;
        public string mstrTANTO_Name = "";
        public int mintPassWord;
        public int mintLevel;
        private readonly clsCommDB.mclsCommDB mobjCommDB;

        public mclsTANTO(clsCommDB.mclsCommDB objCommDB)
        {
            mobjCommDB = objCommDB;
        }

        /// <summary>True when company mintKAISYA has staff mlngCD; fills name, password and level.</summary>
        public bool fncTANTO_Check()
        {
            DataTable dtb = mobjCommDB.FncGET_Table("SELECT NM, PASSWORD, LEVEL FROM M_TANTO WHERE KAISYA = @p0 AND CD = @p1", mintKAISYA, mlngCD);
            if (dtb.Rows.Count == 0)
            {
                return false;
            }
            mstrTANTO_Name = dtb.Rows[0]["NM"].ToString();
            mintPassWord = (int)dtb.Rows[0]["PASSWORD"];
            mintLevel = (int)dtb.Rows[0]["LEVEL"];
            return true;
        }
    }
}
