/*
 * Holds a named list of effect commands. Commands are gathered one at a time into a temporary
 * list, and Publish then fixes them into the CommandList array, adding an END command when the
 * last one is not END. Serialize writes the name, a short count and each command in order, and
 * Deserialize reads back the same layout, so the two must change together.
 */
using UnityEngine;
using System.Collections.Generic;


//-------------------------------------------------
// ギミックのデータ
// コマンド群
//-------------------------------------------------
public class EffectData
{
	public EffectData(string a_name)
	{
		Name = a_name;
		// CommandList stays null until Publish or Deserialize fills it, so Serialize needs one of
		// those to run first.
		CommandList = null;

	}

	/// <summary>
	/// シリアライズ
	/// </summary>
	public void Serialize( JALTAROBinaryWriter stream )
	{
		stream.WriteUTF(Name, false);

		stream.WriteShort((short)CommandList.Length);
		for(int i=0; i<CommandList.Length; i++ )
		{
			CommandList[i].Serialize(stream);
		}
	}

	/// <summary>
	/// デシリアライズ
	/// </summary>
	public static EffectData Deserialize( JALTAROBinaryReader stream )
	{
		string name = stream.ReadUTF(false);
		
		EffectData data = new EffectData(name);

		int len = stream.ReadShort();
		data.CommandList = new EffectCommand[len];
		
		for( int i=0; i<len; i++ )
		{
			data.CommandList[i] = EffectCommand.Deserialize(stream);
		}

		return data;
	}

	//テンポラリーリストにコマンドを追加
	public void AddCommand( EffectCommand a_command )
	{
		if( TempList == null )
		{
			TempList = new List<EffectCommand>();
		}
		
		TempList.Add( a_command );
	}

	//I/F マスターデータの作成
	public void Publish()
	{
		// リストがあった場合の正規化
		if( TempList != null )
		{
			EffectCommand cmnd = TempList[TempList.Count-1];
			// 終了コマンドがなければ作る
			
			if( cmnd.Name != "END" )
			{
				EffectCommand endCommand = new EffectCommand( "END" , (int)EffectCommandEnum.COMMAND.END );
				TempList.Add(endCommand);
			}
			
			CommandList = TempList.ToArray();
			TempList.Clear();
			// Dropping the list means a later AddCommand starts a new one; a second Publish with
			// nothing added keeps the old array.
			TempList = null;
		}

	}

	
	/// <summary>
	/// Clone this instance.
	/// </summary>
	public EffectData Clone()
	{
		// 浅いクローン
		return (EffectData)this.MemberwiseClone();
	}

	// プロパティ
	public string Name { get; private set; }
	public EffectCommand[] CommandList { get; private set; }

	// テンポラリーリスト
	private List<EffectCommand> TempList;
}
