using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------
// ギミックで使用するコマンド設定.
//-----------------------------------------------------
public class EffectCommandEnum
{

	public enum COMMAND
	{
		ANIME=0,	//アニメーション
		WAIT_TIME ,	//一定時間待機
		WAIT_ANIME , //アニメーション終了を待つ
		CHARA_IN ,	//顔を表示
		CHARA_OUT , //顔を消す
		CHARA_CHANGE,	//顔を交代
		BALLOON_IN,	//吹き出しを表示	
		BALLOON_TEXT,	//吹き出しに文字を表示(名前、文字)	
		BALLOON_OUT,	//吹き出しを消す
		BG_IN,	//背景を表示
		BG_OUT,	//背景を非表示
		END , //終了
		PROGRAM,	//外部プログラム関数を呼ぶ
	}

}




//-----------------------------------------
// 一行のコマンド
//-----------------------------------------
public class EffectCommand
{
	/// <summary>
	/// This constructor leaves Index at 0. It is used for comments.
	/// </summary>
	public EffectCommand(string a_name, string  a_comment)
	{
		Name = a_name;
		Comment = a_comment;
		Parameter = new List<string>();
	}
	
	public EffectCommand(string a_name, int a_index )
	{
		Name = a_name;
		Comment = string.Empty;
		Index = a_index;
		Parameter = new List<string>();
	}

	public void SetIndex( int a_index )
	{ 
		Index = a_index;
	}

	public void AddParam(string a_param)
	{ 
		Parameter.Add(a_param);
		// ParamNum always follows Parameter.Count, so Serialize writes a count that matches the
		// strings after it.
		ParamNum = Parameter.Count;
	}

	/// <summary>
	/// Layout: name, then Index and ParamNum as shorts, then each parameter. Values above 32767 are
	/// truncated by the short casts. Comment is not written.
	/// </summary>
	public void Serialize( JALTAROBinaryWriter stream )
	{
		stream.WriteUTF(Name, false);
		stream.WriteShort((short)Index);

		stream.WriteShort((short)ParamNum);
		// パラメータをセット
		for( int i=0; i<Parameter.Count; i++ )
		{
			stream.WriteUTF(Parameter[i], false);
		}
	}

	public static EffectCommand Deserialize( JALTAROBinaryReader stream )
	{
		string name = stream.ReadUTF(false);
		int index = stream.ReadShort();

		EffectCommand cmnd = new EffectCommand( name,index);

		int len = stream.ReadShort();

		for( int i=0; i<len; i++ )
		{
			string str = stream.ReadUTF(false);
			cmnd.AddParam(str);
		}
		return cmnd;
	}


	/// <summary>
	/// Clone this instance.
	/// </summary>
	public EffectCommand Clone()
	{
		// 浅いクローン
		return (EffectCommand)this.MemberwiseClone();
	}

	// プロパティ

	// コマンド名
	public string Name;
	// コマンドの型
	public int Index;
	// コマンドのコメント
	public string Comment;
	// 引数
	public List<string> Parameter;
	// 引数の数
	public int ParamNum;
}
