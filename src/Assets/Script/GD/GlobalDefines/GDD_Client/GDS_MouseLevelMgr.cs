/*
 * Loads the mouse level table into an ID-keyed dictionary, using the same binary header as the
 * animation table: an Int16 type tag of 5098, an Int16 version of at least
 * GDS_CONST.MinDataVersion, and an Int32 record count, followed by fixed-size records. The file
 * loader waits for exclusive access before reading, while the memory loader reads the bytes as
 * given. DumpTable writes the rows out as text.
 */
using GDS_ClientDefine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GDS_ClientReader
{
	/// %%ManagerClass%%
    /// <summary>
    ///      GDS_MouseLevel 매니저 클래스 정의(바이너리 데이터에 대한 테이블 데이터를 읽어 들여 적용한다.)
	///      레벨 테이블 작업 리스트
    ///      작업일 : 2015-09-22
    /// </summary>
    /// \ingroup GlobalDefines

	/// %%ParentClass%%
	/// GDS_ManagerReader
	public class  GDS_MouseLevelMgr : GDS_ManagerReader
    {

		/// %%ManagerRealData%%
		/// <summary>
		///     마우스 별 레벨링 데이터
		/// </summary>
		/// \ingroup GlobalDefines
		public Dictionary<Int32, GDS_MouseLevel> DataList = new Dictionary<Int32, GDS_MouseLevel>();
	

        public GDS_MouseLevelMgr()
		{
		}

		/// <summary>
		/// Returns true only for an IOException other than a missing file or directory; those two
		/// are rethrown instead of being treated as a lock.
		/// </summary>
		public static bool IsFileLocked(FileInfo file)
		{
			FileStream stream = null;

			try
			{
				stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
			}
			catch (DirectoryNotFoundException e)
			{
				throw e;
			}
			catch (FileNotFoundException e)
			{
				throw e;
			}
			catch (IOException)
			{
				//the file is unavailable because it is:
				//still being written to
				//or being processed by another thread
				return true;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}

			//file is not locked
			return false;
		}

		public override void LoadDataFile( String DataFilePath )
		{
			FileInfo fileInfo = new FileInfo( DataFilePath );
			while (true)
			{
				// Polls once a second with no limit; the loop ends only at the break after a full
				// read or through an exception.
				if (IsFileLocked(fileInfo) == true)
				{
					Thread.Sleep(1000);
					continue;
				}
				using BinaryReader Reader = new BinaryReader( File.Open( DataFilePath, FileMode.Open, FileAccess.Read ) );
				Int32 ConstTypeNumber = Reader.ReadInt16();
				if ( ConstTypeNumber != 5098 )
				{
					throw new NotMatchedDataTypeException( "데이터 타입이 맞지 않습니다." );
				}
				
				Int32 DataVersion = Reader.ReadInt16();
				if (DataVersion < GDS_CONST.MinDataVersion)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}
				Int32 TotalCount = Reader.ReadInt32();
				for ( Int32 cnt=0; cnt < TotalCount; cnt++ )
				{
					ReadRecode( Reader );
				}
				Reader.Close();

				break;
			}


		}

		/// <summary>
		/// There is no lock wait here; a stream that ends early throws EndOfStreamException and
		/// keeps the records read before it.
		/// </summary>
		public override void LoadDataFromMemory(byte[] bytes)
		{
			BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));
			Int32 ConstTypeNumber = Reader.ReadInt16();
			if (ConstTypeNumber != 5098)
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}

			Int32 DataVersion = Reader.ReadInt16();
			if (DataVersion < GDS_CONST.MinDataVersion)
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			Int32 TotalCount = Reader.ReadInt32();
			for ( Int32 cnt=0; cnt < TotalCount; cnt++ )
			{
				ReadRecode( Reader );
			}
			Reader.Close();
		}

		/// <summary>
		/// Each record is 22 bytes: an Int32 ID, an Int16 mouse type cast to GDE_Mouse_Type, then
		/// four Int32 values for power, price, price unit and price-up ratio, in that order.
		/// </summary>
		void ReadRecode( BinaryReader Reader )
		{
			GDS_MouseLevel Temp = new GDS_MouseLevel();
			Temp.ID = Reader.ReadInt32();
			Temp.MouseType = (GDE_Mouse_Type)Reader.ReadInt16();
			Temp.Power = Reader.ReadInt32();
			Temp.Price = Reader.ReadInt32();
			Temp.Price_Unit = Reader.ReadInt32();
			Temp.PriceUp_Ratio = Reader.ReadInt32();
			// Add throws ArgumentException on an ID already in DataList, including one from an
			// earlier load into the same manager.
			DataList.Add(Temp.ID, Temp);
		}

		public void DumpTable( String DumpBaseDir )
		{
			// Overwrites MouseLevel.txt in the given directory with a header line and one
			// comma-separated line per record.
			StreamWriter File = new StreamWriter( DumpBaseDir + "\\MouseLevel.txt" );
			
			File.WriteLine( "-------------------------------- Dump Table = MouseLevel -----------------------------------" );
			foreach (var item in DataList)
			{
				File.WriteLine( item.Value.GetDebugString() );
			}
			File.Close();
		}
    }

}
