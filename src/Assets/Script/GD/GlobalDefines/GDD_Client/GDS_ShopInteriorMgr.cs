/*
 * Loads the ShopInterior table from a binary file or byte array into DataList, keyed by record ID,
 * and can dump the loaded entries to a text file. Both loaders share one sequence: validate the
 * Int16 type tag and Int16 version, read an Int32 count, then call ReadRecode that many times. The
 * file path first waits on IsFileLocked. DataList only grows, so IDs must stay unique across all
 * loads on one instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GDS_ClientReader;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ShopInteriorMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ShopInterior> DataList = new Dictionary<int, GDS_ShopInterior>();

        public GDS_ShopInteriorMgr()
        {
        }

        /// <summary>
        /// Decides lock state from whether an open with FileShare.None succeeds. Any probe stream
        /// that was opened is closed before returning.
        /// </summary>
        public static bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (DirectoryNotFoundException ex)
            {
                // Catching not-found errors before IOException means a bad path surfaces at once,
                // instead of being mistaken for a lock and retried forever.
                throw ex;
            }
            catch (FileNotFoundException ex)
            {
                throw ex;
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                // The probe handle must be closed here. While it stays open, the file would keep
                // looking locked to the next open.
                if (stream != null)
                    stream.Close();
            }

            return false;
        }

        public override void LoadDataFile(string DataFilePath)
        {
            FileInfo fi = new FileInfo(DataFilePath);
            while (true)
            {
                if (IsFileLocked(fi) == true)
                {
                    Thread.Sleep(1000);
                    continue;
                }

                using BinaryReader Reader = new BinaryReader(System.IO.File.Open(DataFilePath, FileMode.Open, FileAccess.Read));
                Int16 nDesignDataType = Reader.ReadInt16();
                if (nDesignDataType != 5098)
                {
                    throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
                }

                Int16 nVersion = Reader.ReadInt16();
                // Versions below GDS_CONST.MinDataVersion are refused. An equal version is
                // accepted.
                if (nVersion < GDS_CONST.MinDataVersion)
                {
                    throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
                }

                Int32 nItemCount = Reader.ReadInt32();
                for (int i = 0; i < nItemCount; i++)
                {
                    ReadRecode(Reader);
                }

                Reader.Close();

                break;
            }

        }

        /// <summary>
        /// No lock check is needed because the data is already in the byte array. The header and
        /// record layout match LoadDataFile.
        /// </summary>
        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));
            Int16 nDesignDataType = Reader.ReadInt16();
            if (nDesignDataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int16 nVersion = Reader.ReadInt16();
            if (nVersion < GDS_CONST.MinDataVersion)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 nItemCount = Reader.ReadInt32();
            for (int i = 0; i < nItemCount; i++)
            {
                ReadRecode(Reader);
            }

            Reader.Close();

        }

        /// <summary>
        /// There is no string field, so each record is a fixed 28 bytes. For example, 10 records
        /// occupy bytes 8 through 287, for a total size of 8 + 10 × 28 = 288.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ShopInterior Temp = new GDS_ShopInterior();

            Temp.ID = Reader.ReadInt32();
            // The Int16 is cast directly to GDE_Interior_Type, so any numeric value is accepted.
            Temp.InteriorType = (GDE_Interior_Type)Reader.ReadInt16();
            Temp.Costume = Reader.ReadInt32();
            Temp.CostType = (GDE_Currency_Type)Reader.ReadInt16();
            Temp.Cost = Reader.ReadInt32();
            Temp.Cost_Unit = Reader.ReadInt32();
            Temp.Buff = Reader.ReadInt32();
            Temp.IsSet = Reader.ReadInt32();
            // The first duplicate ID throws and stops the remaining reads.
            DataList.Add(Temp.ID, Temp);
        }

        public void DumpTable(string DumpBaseDir)
        {
            // Writes ShopInterior.txt into the given directory, replacing any existing file. Lines
            // follow the dictionary's enumeration order.
            StreamWriter file = new System.IO.StreamWriter(DumpBaseDir + @"\ShopInterior.txt");
            file.WriteLine("-------------------------------- Dump Table = ShopInterior -----------------------------------");
            foreach (var v in DataList)
            {
                file.WriteLine(v.Value.GetDebugString());
            }
            file.Close();
        }
    }
}
