/*
 * Static helpers that store integers, arrays and 2D arrays in PlayerPrefs under keys built by
 * joining Ident, the name and, for arrays, each index as text. Each Load method rebuilds the same
 * keys as its Save counterpart, so a value is only read back with the same Ident and name; keys
 * never written read as 0.
 */
using System.Xml.Serialization;
using UnityEngine; 
 
public class SavaLoad: MonoBehaviour 
{ 

     //清除所有数据
    
     public static void DeleteAllData() 
     { 
       PlayerPrefs.DeleteAll(); 
     } 
 
     //按关键字删除数据项 
     public static void DeleteKey(int Ident ,string KeyName) 
     { 
         string fullname = Ident + "" + KeyName; 
          
         PlayerPrefs.DeleteKey(fullname); 
     } 
 
     //保存整型数据信息 
     public static void SaveInt(int Ident, string Name, int data) 
     { 
         ///按Ident（用户ID）， 数据名Name保存 
 
         string FullName = Ident + "" + Name; 
         PlayerPrefs.SetInt(FullName,data); 
     } 
 
     //保存整型数组信息 
     public static void SaveIntArray(int Ident, string Name, int[] data) 
     { 
         for (int i = 0; i < data.Length; i++) 
         { 
            string FullName = Ident + "" + Name + ""+i; 
            PlayerPrefs.SetInt(FullName, data[i]); 
         } 
     } 
 
     //下面是对称的信息载入 
 
 
     //载入整型数据信息 
      
     public static void LoadInt(int Ident, string Name, ref int data) 
     { 
        string FullName = Ident + "" + Name; 
        data = PlayerPrefs.GetInt(FullName); 
     } 
 
     //载入整型数组信息 
     public static void     LoadIntArray(int Ident, string Name, ref int[] data) 
     { 
         // data must already be sized, because its length decides how many keys are read: Ident 1,
         // name "m" and length 3 read keys "1m0", "1m1" and "1m2".
         for (int i = 0; i < data.Length; i++)
         { 
            string FullName = Ident + "" + Name + "" + i;
            data[i] = PlayerPrefs.GetInt(FullName);
         } 
     }

    /// <summary>
    /// 保存二维数组
    /// </summary>
    /// <param name="Ident"></param>
    /// <param name="name"></param>
    /// <param name="data"></param>
    public static void SaveIntMulArray( int Ident, string name ,int[,] data ) {
        // Keys append the row and then the column with no separator, so row 1, column 2 of name
        // "d" with Ident 0 becomes "0d12"; LoadIntMulArray builds the same keys and needs an array
        // of the same shape.
        for (int i = 0; i < data.GetLength(0); i++) {
            for (int j = 0; j < data.GetLength(1); j++) {
                string fullname = Ident + "" + name + "" + i + "" + j;
                PlayerPrefs.SetInt(fullname,data[i , j ]);
            }
        }   
    }

    /// <summary>
    /// 获取二维数组
    /// </summary>
    /// <param name="Ident"></param>
    /// <param name="name"></param>
    /// <param name="data"></param>
    public static void LoadIntMulArray(int Ident, string name, ref int[,] data) {
        for ( int i = 0 ; i < data.GetLength(0);i++)
        { 
            for (int j = 0; j < data.GetLength(1); j++) 
            {
                string fullname = Ident + "" + name + "" + i +""+ j ;
                data[i, j] = PlayerPrefs.GetInt(fullname);
            } 
        } 
    }
} 
