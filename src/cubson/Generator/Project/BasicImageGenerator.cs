/*
 * Writes three image resources into the images folder under basePath: up.gif, down.gif, and an
 * icon named after the module directory with a .png extension.
 */
using System;

using System.Drawing.Imaging;

using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Generator.Project
{
    /**
     * アイコン系の画像を生成する
     */
    class BasicImageGenerator : IProjectGenerator
    {
        private string mDirname;

        /**
         * コンストラクタ
         */
        public BasicImageGenerator(string dirname)
        {
            mDirname = dirname;
        }

        /**
         * getDirectory()
         */
        public string GetDirectory()
        {
            return "images";
        }

        /**
         * generate()
         * @param basePath プロジェクトのディレクトリ
         * @param logger 実行時メッセージ
         */
        public void Generate(String basePath, Logger logger)
        {
            // アイコンリソースから画像作成 up.gif, down.gif
            CubStrings.Image_Up.Save(basePath + "/" + GetDirectory() + "/up.gif");
            CubStrings.Image_Down.Save(basePath + "/" + GetDirectory() + "/down.gif");
            // The icon's file name comes from the dirname, so dirname news writes images/news.png.
            // The images folder must already exist, because nothing here creates it.
            CubStrings.Image_EmptyIcon.Save(basePath + "/" + GetDirectory() + "/" + mDirname + ".png");
        }
    }
}
