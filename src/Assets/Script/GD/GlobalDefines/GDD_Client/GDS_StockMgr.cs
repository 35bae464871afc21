/*
 * Reads Stock records from a binary table, taken from a file or from a byte array, into DataList
 * keyed by ID, and can dump them as text. Both loaders check an Int16 type tag against 5098 and an
 * Int16 version against GDS_CONST.MinDataVersion. They then call ReadRecode for each of the
 * Int32-counted records. LoadDataFile first waits, polling once a second, for IsFileLocked to
 * report the file free.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GDS_ClientReader;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_StockMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Keyed by each record's ID field. Entries accumulate across load calls and are never
        /// removed here.
        /// </summary>
        public Dictionary<int, GDS_Stock> DataList = new Dictionary<int, GDS_Stock>();

        public GDS_StockMgr()
        {
        }

        /// <summary>
        /// Returns true only when an exclusive open fails with a general IOException. A missing
        /// file or directory throws instead.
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
                throw ex;
            }
            catch (FileNotFoundException ex)
            {
                throw ex;
            }
            catch (IOException)
            {
                // Sharing violations land here because their specific subtypes were handled above.
                return true;
            }
            finally
            {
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
                // Waits as long as the file stays locked. Exiting happens only through the break
                // or an exception.
                if (IsFileLocked(fi) == true)
                {
                    Thread.Sleep(1000);
                    continue;
                }

                using BinaryReader Reader = new BinaryReader(System.IO.File.Open(DataFilePath, FileMode.Open, FileAccess.Read));
                // If a header check throws, the using declaration still disposes the reader and
                // its file stream.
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

                // Records follow directly at offset 8. A count of zero or less reads nothing.
                Int32 nItemCount = Reader.ReadInt32();
                for (int i = 0; i < nItemCount; i++)
                {
                    ReadRecode(Reader);
                }

                Reader.Close();

                break;
            }

        }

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
        /// Record layout is ID, Int16 mouse type, Int16 stock type, name, then Cost, Cost_Unit and
        /// Inflation as Int32 values. With the name "ab", a record is 4 + 2 + 2 + 3 + 12 = 23
        /// bytes, since ReadString takes one length byte for short strings.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_Stock Temp = new GDS_Stock();

            Temp.ID = Reader.ReadInt32();
            Temp.MouseType = (GDE_Mouse_Type)Reader.ReadInt16();
            Temp.StockType = (GDE_Stock_Type)Reader.ReadInt16();
            Temp.StockName = Reader.ReadString();
            Temp.Cost = Reader.ReadInt32();
            Temp.Cost_Unit = Reader.ReadInt32();
            Temp.Inflation = Reader.ReadInt32();
            // A repeated ID makes Dictionary.Add throw, which ends the load.
            DataList.Add(Temp.ID, Temp);
        }

        public void DumpTable(string DumpBaseDir)
        {
            // Overwrites any Stock.txt in the given directory, writing one line per record after
            // the header.
            StreamWriter file = new System.IO.StreamWriter(DumpBaseDir + @"\Stock.txt");
            file.WriteLine("-------------------------------- Dump Table = Stock -----------------------------------");
            foreach (var v in DataList)
            {
                file.WriteLine(v.Value.GetDebugString());
            }
            file.Close();
        }
    }
}
