/*
 * Manages sales targets per region and per sales representative, listing them in paged grids and
 * importing them from Excel workbooks. Each import action validates the posted period and deletes
 * every stored target of that year and period. It then reads the sheet through
 * ExtractDataRowsFromFile and saves one entity per usable row inside an NTransaction.
 * ExtractDataRowsFromFile fills NodeColumns or PersonalColumns from the sheet's header row, and
 * GetStringValue and GetDoubleValue read cells through those maps, so extraction must run before
 * any cell is read. PrepareModel supplies the default period for the upload forms, and
 * GetTargetYears supplies the year choices.
 */
using System.Data;
using System.Data.OleDb;
using System.IO;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Web.Mvc.Provider;
using System.Linq;
using System;
using System.Web.Mvc;
using System.Collections.Generic;
using Dorlevel.CRM.Business;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Common.Mvc.Controls.Provider;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Types;
using Dorlevel.CRM.Dto;
using Telerik.Web.Mvc;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Entity.Channel;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class TargetController : CRM2Controller
    {
        public ActionResult Index(int selectedTab = 0)
        {
            // Read by the view to choose the open tab; the personal import redirects here with 1.
            ViewBag.SelectedTab = selectedTab;
            return NView();
        }

        #region Bölge Hedef Ayari

        public ActionResult ListNodeTargets()
        {
            return NView();
        }

        public ActionResult _GetNodeTargets(NGridCommand command)
        {
            command = NGridCommand.Parse(Request.QueryString);
            // The default order applies only when the grid sent no sort: oldest year and period
            // first, and newest record first within a period.
            if (command.SortDescriptors.Count == 0)
            {
                command.AddSort("Year", NSortDirection.Ascending);
                command.AddSort("PeriodByte", NSortDirection.Ascending);
                command.AddSort("PKID", NSortDirection.Descending);
            }

            var hql = command.GetHqlString<BELRORA_NodeTargetEntity>();
            var pageOf = CRMCommonDAO.PageOf<BELRORA_NodeTargetEntity>(hql.Criteria, hql.Parameters, command.Page, command.PageSize);

            return NJson(pageOf.ToDataOf());
        }

        #endregion Bölge Hedef Ayari

        #region Satış Temsilcisi Hedef Ayari

        public ActionResult ListPersonalTargets()
        {
            return NView();
        }

        public ActionResult _GetPersonalTargets(NGridCommand command)
        {
            // Uses the same default ordering as the region grid, applied to personal targets.
            command = NGridCommand.Parse(Request.QueryString);
            if (command.SortDescriptors.Count == 0)
            {
                command.AddSort("Year", NSortDirection.Ascending);
                command.AddSort("PeriodByte", NSortDirection.Ascending);
                command.AddSort("PKID", NSortDirection.Descending);
            }

            var hql = command.GetHqlString<BELRORA_PersonalTargetEntity>();
            var pageOf = CRMCommonDAO.PageOf<BELRORA_PersonalTargetEntity>(hql.Criteria, hql.Parameters, command.Page, command.PageSize);

            return NJson(pageOf.ToDataOf());
        }
        #endregion

        #region Bölge Hedef Yükle

        public ActionResult NewNodeTarget(byte? periodByte = null, int? year = null)
        {
            BELRORA_TargetEntity model = PrepareModel(periodByte, year);
            return NView(model);
        }

        /// <summary>
        /// Keeps the requested period and year only when the period is above zero and the year is
        /// not in the past. Otherwise Year is not set and the period is derived from today's month.
        /// </summary>
        private BELRORA_TargetEntity PrepareModel(byte? periodByte, int? year)
        {
            BELRORA_TargetEntity model = new BELRORA_TargetEntity();

            if (periodByte.GetValueOrDefault() > 0)
            {
                if (year.GetValueOrDefault() >= DateTime.Now.Year)
                {
                    model.Year = year.Value;
                    model.PeriodByte = periodByte.Value;
                    return model;
                }
            }

            // Months split into three four-month periods: January to April gives 1, May to August
            // gives 2, and September to December gives 3. A call in June yields 2.
            model.PeriodByte = DateTime.Now.Month <= 4 ? Convert.ToByte(1) : (DateTime.Now.Month <= 8 ? Convert.ToByte(2) : Convert.ToByte(3));

            return model;
        }

        [HttpPost]
        public ActionResult NewNodeTarget(BELRORA_TargetEntity model)
        {
            // DTO validation runs first; when it fails, nothing is deleted and the notifications
            // are returned.
            var dto = new BELRORA_TargetDto { Target = model };

            if (dto.IsValid)
            {
                using (NTransaction tx = NTransaction.BeginTransaction())
                {
                    try
                    {
                        #region Aynı periyoda ait kayıt var mı kontrol et ve varsa sil

                        // Importing a period again replaces it: all region targets of that year
                        // and period are removed before the new rows are saved, including rows the
                        // new file does not mention.
                        var query = "delete from BELRORA_NodeTargetEntity where Year = :year and PeriodByte = :periodByte";
                        using (NPersister persister = new NPersister())
                        {
                            persister.CreateQuery(query)
                                     .SetParameter("year", model.Year)
                                     .SetParameter("periodByte", model.PeriodByte)
                                     .ExecuteUpdate();
                            persister.Commit();
                        }

                        #endregion

                        // Returns null and usually records an error on the DTO when the file is
                        // missing, not Excel, badly shaped or unreadable. In that case no commit
                        // happens here and the method falls through to the JSON response.
                        DataRowCollection dataRows = ExtractDataRowsFromFile(dto); //Excelden data geliyor

                        if (dataRows.Assigned()) //Kayıt var mı yok mu
                        {
                            // Regions are the nodes of type 3; they are loaded once and matched by
                            // exact description for each row.
                            var regionQuery = "from NodeEntity where NodeTypeId = 3";
                            var regions = CRMCommonDAO.PageOf<NodeEntity>(regionQuery).PageOfResults.ToList();

                            for (int i = 0; i < dataRows.Count; i++)
                            {
                                BELRORA_NodeTargetEntity nodeTarget = new BELRORA_NodeTargetEntity();

                                string nodeDesc = GetStringValue(dataRows[i], "Bölge");

                                nodeTarget.Node = nodeDesc;
                                // When no region description matches, NodeId stays unset, but the
                                // row is still saved with its region text.
                                var region = regions.Where(m => m.NodeDesc.Equals(nodeDesc)).ToList();
                                if (region.Assigned() && region.Count > 0)
                                {
                                    nodeTarget.NodeId = region.ElementAt(0).NodeId;
                                }

                                nodeTarget.ProductGroup = GetStringValue(dataRows[i], "Malzeme Grubu");

                                // Rows without a region or product group, such as blank lines, are
                                // skipped.
                                if (nodeTarget.Node.Assigned() && nodeTarget.ProductGroup.Assigned())
                                {
                                    // Each of the four months has a tonnage column and an amount
                                    // column; empty cells become 0.
                                    nodeTarget.Tone1 = GetDoubleValue(dataRows[i], "1. Ay Ton");
                                    nodeTarget.Amount1 = GetDoubleValue(dataRows[i], "1. Ay TL");
                                    nodeTarget.Tone2 = GetDoubleValue(dataRows[i], "2. Ay Ton");
                                    nodeTarget.Amount2 = GetDoubleValue(dataRows[i], "2. Ay TL");
                                    nodeTarget.Tone3 = GetDoubleValue(dataRows[i], "3. Ay Ton");
                                    nodeTarget.Amount3 = GetDoubleValue(dataRows[i], "3. Ay TL");
                                    nodeTarget.Tone4 = GetDoubleValue(dataRows[i], "4. Ay Ton");
                                    nodeTarget.Amount4 = GetDoubleValue(dataRows[i], "4. Ay TL");


                                    nodeTarget.Year = model.Year;
                                    nodeTarget.PeriodByte = model.PeriodByte;

                                    BaseDAO.Save(nodeTarget);
                                }


                            }

                            // The commit happens only after every row was processed. Any exception
                            // rolls back in the catch and returns the JSON response, which may
                            // carry no error.
                            tx.Commit();
                            return NRedirect(Url.Action("Index", "../Quataza/Target"));
                        }
                    }
                    catch (Exception)
                    {
                        tx.Rollback();
                    }
                }
            }

            return NJson(model, dto.Notifications);
        }

        #endregion

        #region Satış Temsilcisi Hedef Yükle

        public ActionResult NewPersonalTarget(byte? periodByte = null, int? year = null)
        {
            BELRORA_TargetEntity model = PrepareModel(periodByte, year);
            return NView(model);
        }

        [HttpPost]
        public ActionResult NewPersonalTarget(BELRORA_TargetEntity model)
        {
            var dto = new BELRORA_TargetDto { Target = model };

            if (dto.IsValid)
            {
                using (NTransaction tx = NTransaction.BeginTransaction())
                {
                    try
                    {
                        #region Aynı periyoda ait kayıt var mı kontrol et ve varsa sil

                        var query = "delete from BELRORA_PersonalTargetEntity where Year = :year and PeriodByte = :periodByte";
                        using (NPersister persister = new NPersister())
                        {
                            persister.CreateQuery(query)
                                     .SetParameter("year", model.Year)
                                     .SetParameter("periodByte", model.PeriodByte)
                                     .ExecuteUpdate();
                            persister.Commit();
                        }

                        #endregion

                        // The personal sheet and the PersonalColumns map are used instead of the
                        // region ones.
                        DataRowCollection dataRows = ExtractDataRowsFromFile(dto, "personal"); //Excelden data geliyor

                        if (dataRows.Assigned()) //Kayıt var mı yok mu
                        {
                            for (int i = 0; i < dataRows.Count; i++)
                            {
                                BELRORA_PersonalTargetEntity personalTarget = new BELRORA_PersonalTargetEntity();

                                // The "personal" argument makes the lookup use the personal column
                                // map.
                                personalTarget.PartyCode = GetStringValue(dataRows[i], "Kodu", "personal");
                                personalTarget.PartyName = GetStringValue(dataRows[i], "Adı Soyadı", "personal");
                                personalTarget.Node = GetStringValue(dataRows[i], "Bölge", "personal");

                                // A missing region is inferred from the first two digits of the
                                // representative code.
                                if (personalTarget.Node.NotAssigned())
                                {
                                    personalTarget.Node = FindNode(personalTarget.PartyCode);
                                }

                                // Rows still lacking a region, code or name after inference are
                                // skipped.
                                if (personalTarget.Node.Assigned() && personalTarget.PartyCode.Assigned() && personalTarget.PartyName.Assigned())
                                {
                                    personalTarget.Tone = GetDoubleValue(dataRows[i], "Ton", "personal");
                                    personalTarget.Amount = GetDoubleValue(dataRows[i], "Bn TL", "personal");

                                    personalTarget.Year = model.Year;
                                    personalTarget.PeriodByte = model.PeriodByte;

                                    BaseDAO.Save(personalTarget);
                                }

                            }

                            tx.Commit();
                            // The redirect opens the representative tab of Index.
                            return NRedirect(Url.Action("Index", "../Quataza/Target", new { selectedTab = 1 }));

                        }
                    }
                    catch (Exception)
                    {
                        tx.Rollback();
                    }
                }
            }

            return NJson(model, dto.Notifications);
        }

       #endregion

        /// <summary>
        /// Looks up the column index in the chosen map and returns 0 for a cell that is not
        /// Assigned. Any targetType other than "node" selects the personal map, and a name missing
        /// from the map makes the dictionary indexer throw.
        /// </summary>
        private double GetDoubleValue(DataRow row, string columnName, string targetType = "node")
        {
            if (targetType == "node")
            {
                return (!row[NodeColumns[columnName]].Assigned() ? 0.00 : row[NodeColumns[columnName]].ToDouble());
            }
            else
            {
                return (!row[PersonalColumns[columnName]].Assigned() ? 0.00 : row[PersonalColumns[columnName]].ToDouble());
            }
        }

        /// <summary>
        /// Same lookup as GetDoubleValue, returning an empty string for a cell that is not
        /// Assigned, so callers can test the result with Assigned or NotAssigned.
        /// </summary>
        private string GetStringValue(DataRow row, string columnName, string targetType = "node")
        {
            if (targetType == "node")
            {
                return (!row[NodeColumns[columnName]].Assigned() ? string.Empty : row[NodeColumns[columnName]].ToString());
            }
            else
            {
                return (!row[PersonalColumns[columnName]].Assigned() ? string.Empty : row[PersonalColumns[columnName]].ToString());
            }
        }

        private string FindNode(string partyCode)
        {
            // Maps a code prefix from 61 to 68 to a region name. Any other prefix, including an
            // empty code, gives an empty string, which makes the caller skip the row.
            if (partyCode.StartsWith("61"))
            {
                return "Adana";
            }
            else if (partyCode.StartsWith("62"))
            {
                return "Ankara";
            }
            else if (partyCode.StartsWith("63"))
            {
                return "Antalya";
            }
            else if (partyCode.StartsWith("64"))
            {
                return "Bursa";
            }
            else if (partyCode.StartsWith("65"))
            {
                return "D.bakır";
            }
            else if (partyCode.StartsWith("66"))
            {
                return "Marmara";
            }
            else if (partyCode.StartsWith("67"))
            {
                return "Ege";
            }
            else if (partyCode.StartsWith("68"))
            {
                return "K.deniz";
            }
            return string.Empty;
        }

        /// <summary>
        /// Offers the current year and the ten years after it, 11 entries in all, with text and
        /// value both set to the year number.
        /// </summary>
        public static SelectList GetTargetYears()
        {
            int value = DateTime.Now.Year;

            SelectList model = new SelectList(Enumerable.Range(value, 11).Select(p => new SelectListItem
            {
                Text = p.ToString(),
                Value = p.ToString()
            }), "Value", "Text");

            return model;
        }

        /// <summary>
        /// Header names searched for in the region sheet; each month header spans two columns,
        /// tonnage then amount.
        /// </summary>
        private readonly List<string> ColumnNames = new List<string>
                                                        {
                                                            "Bölge",
                                                            "Malzeme Grubu",
                                                            "1. Ay",
                                                            "2. Ay",
                                                            "3. Ay",
                                                            "4. Ay"
                                                        };

        /// <summary>
        /// Header names for the personal sheet; "Bölge" is never searched for and is always mapped
        /// to column 0.
        /// </summary>
        private readonly List<string> PerColumnNames = new List<string>
                                                        {
                                                            "Bölge",
                                                            "Kodu",
                                                            "Adı Soyadı",
                                                            "Ton",
                                                            "Bn TL"
                                                        };

        /// <summary>
        /// Per controller instance, so each request has its own maps; each import rebuilds one of
        /// them from its header row.
        /// </summary>
        private Dictionary<string, int> NodeColumns = new Dictionary<string, int>();
        private Dictionary<string, int> PersonalColumns = new Dictionary<string, int>();
        /// <summary>
        /// Reads the first uploaded file's sheet by name, maps header positions, and returns the
        /// data rows that follow the header, or null after adding an error to the DTO.
        /// </summary>
        private DataRowCollection ExtractDataRowsFromFile(BELRORA_TargetDto dto, string targetType = "node")
        {
            if (dto.Target.Files.NotAssigned())
            {
                dto.AddError("Yüklenecek dosyayı seçiniz.");
                return null;
            }

            // Only the ending of the file name is checked, and the check is case-sensitive.
            if (!dto.Target.Files.ElementAt(0).FileName.EndsWith("xls") && !dto.Target.Files.ElementAt(0).FileName.EndsWith("xlsx"))
            {
                dto.AddError("Yüklenecek dosyanın uzantısı xls veya xlsx olmalıdır.");
                return null;
            }

            try
            {
                // NFileUpload resolves where the upload control stored the file; only the file
                // name is used below.
                string path = NFileUpload.GetFilePath(dto.Target.Files.ElementAt(0).FileName);
                FileInfo fi = new FileInfo(path);

                // The connection points at a file of the same name in the system temp folder.
                string fname = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(fi.FullName));

                //Define: The HDR=No indicates that the Excel worksheet does not have column names.
                //IMEX=1 evaluates all the columns in the worksheets based on the Entire column.

                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fname + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1\"";
                // Names ending in xlsx use the ACE 12.0 provider and all others use Jet 4.0. With
                // HDR=NO the header row comes back as the first data row, which is why it is read
                // and removed below.
                if (fname.EndsWith("xlsx"))
                {
                    connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fname + ";Extended Properties=\"Excel 12.0;HDR=NO;IMEX=1\"";
                }

                OleDbDataAdapter sda;
                if (targetType == "node")
                {
                    // The region import expects a sheet named Özet and the personal import one
                    // named Satış temsilcisi. A missing sheet surfaces as an exception handled in
                    // the catch.
                    sda = new OleDbDataAdapter("SELECT * FROM [Özet$]", connectionString);
                }
                else
                {
                    sda = new OleDbDataAdapter("SELECT * FROM [Satış temsilcisi$]", connectionString);
                }
                
                DataSet data = new DataSet();
                sda.Fill(data, "ExcelInfo");

                DataTable dataTable = data.Tables["ExcelInfo"];

                if (targetType == "node")
                {
                    // Row 0 holds the header texts, and an exact match of each name gives its
                    // column.
                    DataRow namesRow = dataTable.Rows[0];
                    NodeColumns.Clear();
                    var columnIndexer = 0;
                    foreach (var column in ColumnNames)
                    {
                        var columnIndex = namesRow.ItemArray.ToList().IndexOf(column);
                        // After the loop this holds the index found for the last name searched,
                        // "4. Ay".
                        columnIndexer = columnIndex;
                        if (columnIndex >= 0)
                        {
                            if (column.Contains(". Ay"))
                            {
                                // A month header at column c yields "<month> Ton" at c and
                                // "<month> TL" at c+1, which are the keys GetDoubleValue reads.
                                NodeColumns.Add(column + " Ton", columnIndex);
                                NodeColumns.Add(column + " TL", columnIndex + 1);
                            }
                            else
                            {
                                NodeColumns.Add(column, columnIndex);
                            }
                        }

                    }

                    // The shape check relies only on "4. Ay" sitting at column 8. That fits Bölge
                    // at 0, Malzeme Grubu at 1, and four month pairs at 2–3, 4–5, 6–7 and 8–9.
                    if (columnIndexer != 8) //Dosya kolon sayısı uyuşmuyorsa
                    {
                        dto.AddError("Belirtilen dosya beklenen formatta değil. Kolon sayısı uyumsuz.");
                        return null;
                    }
                }
                else
                {
                    DataRow namesRow = dataTable.Rows[0];
                    PersonalColumns.Clear();
                    // Index 0 is assigned without a search; the other four names must be found in
                    // the header.
                    for (int i = 0; i < 5; i++)
                    {
                        if (i == 0)
                        {
                            PersonalColumns.Add(PerColumnNames[0], i);
                        }
                        else
                        {
                            var columnIndex = namesRow.ItemArray.ToList().IndexOf(PerColumnNames[i]);
                            if (columnIndex >= 0)
                            {
                                PersonalColumns.Add(PerColumnNames[i], columnIndex);
                            }
                        }
                        
                    }

                    // All five entries must be present, so one missing header rejects the file.
                    if (PersonalColumns.Count != PerColumnNames.Count) //Dosya kolon sayısı uyuşmuyorsa
                    {
                        dto.AddError("Belirtilen dosya beklenen formatta değil. Kolon sayısı uyumsuz.");
                        return null;
                    }
                }


                // Drops the header row so callers see only data; the region sheet also loses the
                // row after it.
                dataTable.Rows.RemoveAt(0); //Kolon bilgisi tutan indis gider
                if (targetType == "node")
                {
                    dataTable.Rows.RemoveAt(0); //Boş satır geliyorsa silelim
                }                
                return dataTable.Rows;
            }
            catch (Exception ex)
            {
                // Only a missing sheet gets a specific message; other failures return null with no
                // error added to the DTO.
                if (ex.Message.Contains("'Özet$' is not a valid name."))
                {
                    dto.AddError("Yüklenen excel dosyası içerisindeki sayfa adı 'Özet' olmalıdır.");
                }
                else if (ex.Message.Contains("'Satış temsilcisi$' is not a valid name."))
                {
                    dto.AddError("Yüklenen excel dosyası içerisindeki sayfa adı 'Satış temsilcisi' olmalıdır.");
                }
                return null;
            }
        }
    }
}
