/*
 * Loads the mouse animation table from a binary source into an ID-keyed dictionary, and defines
 * the header checks and the exceptions they raise. Both loaders read an Int16 type tag that must
 * be 5098, an Int16 version no lower than GDS_CONST.MinDataVersion, and an Int32 record count,
 * then that many records through ReadRecode. LoadDataFile waits for exclusive access to the file
 * first. DumpTable writes the loaded rows out as text.
 */
using GDS_ClientDefine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GDS_ClientReader
{
	public class GDS_CONST
	{
		/// <summary>
		/// Lowest header version accepted; a version of 0 or below makes either loader throw
		/// NotMatchedVersionException.
		/// </summary>
		public const Int32 MinDataVersion = 1;
		public const Int32 	ReaderType = 1;
	}

	/// %%ExceptionClass%%
    /// <summary>
    ///      바이너리는 읽어들이는 메니저 클래스에서 보는 데이터 종류가 틀리는 경우 발생
    ///      작업일 : 2014-08-21
    /// </summary>
    /// \ingroup GlobalDefines
	public class NotMatchedDataTypeException : Exception
	{

		public NotMatchedDataTypeException()
        {
        }

		public NotMatchedDataTypeException(String message)
            : base(message)
        {
        }

		public NotMatchedDataTypeException(String message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

	/// %%ExceptionClass%%
    /// <summary>
    ///      바이너리는 읽어들이는 메니저 클래스보다 바이너리 데이터의 버젼이 낮은 경우
    ///      작업일 : 2014-08-21
    /// </summary>
    /// \ingroup GlobalDefines
	public class NotMatchedVersionException : Exception
	{

		public NotMatchedVersionException()
        {
        }

		public NotMatchedVersionException(String message)
            : base(message)
        {
        }

		public NotMatchedVersionException(String message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

	/// %%ManagerClass%%
    /// <summary>
    ///      GDS_GD 매니저 부모 클래스 정의
    /// 
    ///      작업일 : 2014-10-10
    /// </summary>
    /// \ingroup GlobalDefines
	public class GDS_ManagerReader
{
		public GDS_ManagerReader()
        {
        }

		/// <summary>
		/// Default loaders do nothing, so a subclass that does not override them loads no data.
		/// </summary>
		public virtual void LoadDataFile(String DataFilePath)
        {
        }

		public virtual void LoadDataFromMemory(byte[] bytes)
		{
		}

	}

	/// %%ManagerClass%%
    /// <summary>
    ///      GDS_MouseAnimation 매니저 클래스 정의(바이너리 데이터에 대한 테이블 데이터를 읽어 들여 적용한다.)
	///      Animation Setting 테이블 작업 리스트
    /// </summary>
    /// \ingroup GlobalDefines

	/// %%ParentClass%%
	/// GDS_ManagerReader
	public class  GDS_MouseAnimationMgr : GDS_ManagerReader
    {

		/// %%ManagerRealData%%
		/// <summary>
		///     마우스 데이터 리스트
		/// </summary>
		/// \ingroup GlobalDefines
		public Dictionary<Int32, GDS_MouseAnimation> DataList = new Dictionary<Int32, GDS_MouseAnimation>();


        public GDS_MouseAnimationMgr()
		{
		}

		/// <summary>
		/// The missing-file and missing-directory catches must stay ahead of the IOException catch
		/// because both derive from it; otherwise a missing file would count as locked and
		/// LoadDataFile would retry forever.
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
			// Retries every second with no upper bound; the break after a full read is the only
			// normal exit, and any header or record exception leaves the loop.
			while (true)
			{
				if (IsFileLocked(fileInfo) == true)
				{
					Thread.Sleep(1000);
					continue;
				}
				using BinaryReader Reader = new BinaryReader( File.Open( DataFilePath, FileMode.Open, FileAccess.Read ) );
				// Header fields are read in this order, and records begin right after the count.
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
		/// Same header checks and record loop as LoadDataFile, without the lock wait; records added
		/// before a failed read stay in DataList.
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
		/// Fields must be read in the writer's exact order: Int32 ID, Int16 mouse type cast to
		/// GDE_Mouse_Type, Int32 costume, then seven pairs of a length-prefixed string and an Int32
		/// frame count; a wrong width shifts every later field.
		/// </summary>
		void ReadRecode( BinaryReader Reader )
		{
			GDS_MouseAnimation Temp = new GDS_MouseAnimation();
			Temp.ID = Reader.ReadInt32();
			Temp.MouseType = (GDE_Mouse_Type)Reader.ReadInt16();
			Temp.Costume = Reader.ReadInt32();
			Temp.AniName_Walk = Reader.ReadString();
			Temp.AniFrame_Walk = Reader.ReadInt32();
			Temp.AniName_Run = Reader.ReadString();
			Temp.AniFrame_Run = Reader.ReadInt32();
			Temp.AniName_Special = Reader.ReadString();
			Temp.AniFrame_Special = Reader.ReadInt32();
			Temp.AniName_FloorWalk = Reader.ReadString();
			Temp.AniFrame_FloorWalk = Reader.ReadInt32();
			Temp.AniName_Play = Reader.ReadString();
			Temp.AniFrame_Play = Reader.ReadInt32();
			Temp.AniName_Sleep = Reader.ReadString();
			Temp.AniFrame_Sleep = Reader.ReadInt32();
			Temp.AniName_Eat = Reader.ReadString();
			Temp.AniFrame_Eat = Reader.ReadInt32();
			// DataList is never cleared, so a repeated ID, or a second load into the same manager,
			// makes Add throw ArgumentException.
			DataList.Add(Temp.ID, Temp);
		}

		public void DumpTable( String DumpBaseDir )
		{
			// Creates or overwrites MouseAnimation.txt, writing one GetDebugString line per record
			// in dictionary order.
			StreamWriter File = new StreamWriter( DumpBaseDir + "\\MouseAnimation.txt" );
			
			File.WriteLine( "-------------------------------- Dump Table = MouseAnimation -----------------------------------" );
			foreach (var item in DataList)
			{
				File.WriteLine( item.Value.GetDebugString() );
			}
			File.Close();
		}
    }
}
