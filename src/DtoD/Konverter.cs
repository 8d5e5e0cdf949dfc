using System;
using System.Windows.Forms;

using ElneRo.Cnv;
using System.Runtime.InteropServices.ComTypes;


namespace DtoD
{
    class Konverter
    {
        /// <summary>
        /// COM interop with Office and Windows Forms file dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            nCore MeinWorker = new nCore();    //Engine Object erzeugen
            nCore.SourceFile();                //Quell File vom Benutzer ermitteln
            // A nonzero result counts as failure and stops the run with the message.
            if (nCore.DestinationFile() != 0) { //Ziel File vom Benutzer ermitteln
                nCore.ErrorHalt("Problem mit der Quell oder Ziel Datei.");
            }
            if(nCore.DoCnv()!=0) {
                nCore.ErrorHalt("Konvertierung zur Zeit nicht unterstützt");
            }
            System.Console.WriteLine("Fertig, Enter zum beenden.");//Konvertierung fertig, beenden.
            // Keeps the console window open until Enter is pressed.
            System.Console.ReadLine();
        }
    }
}
