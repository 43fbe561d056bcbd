/*
 * Holds one vocabulary entry as plain data: the word, two string lists with image arrays, a sound
 * player, random-selection state, and word types whose samples pair English and Chinese sentence
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;

namespace LearningEnglish
{
    public class EnglishWord
    {
        public string Word = string.Empty;
        
        /// <summary>
        /// 音标
        /// </summary>

        public List<string> KK = new List<string>();

        /// <summary>
        /// 音标图片
        /// </summary>

        public Bitmap[] ImgKK;

        /// <summary>
        /// 大英
        /// </summary>

        public List<string> DJ = new List<string>();

        /// <summary>
        /// 大英图片
        /// </summary>

        public Bitmap[] ImgDJ;



        /// <summary>
        /// Here Type means the class below, not System.Type, because names in this namespace take
        /// precedence over those imported by using directives.
        /// </summary>
        public List<Type> Type = new List<Type>();

        /// <summary>
        /// Stays null until assigned elsewhere.
        /// </summary>
        public SoundPlayer Sound;

        /// <summary>
        /// Sample随机数组
        /// </summary>

        public List<int> RandomSampleList = new List<int>();

        /// <summary>
        /// Type随机索引
        /// </summary>

        public int RandomTypeIndex;
    }


    public class Type
    {
        public string WordType = string.Empty;
        public List<Sample> Sample = new List<Sample>();
    }

    public class Sample
    {
        public string Title = string.Empty;
        /// <summary>
        /// Nothing here keeps this list and ChineseSample the same length.
        /// </summary>
        public List<string> EnglishSample = new List<string>();
        public List<string> ChineseSample = new List<string>();
    }

   
}
