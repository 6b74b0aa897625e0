/*
 * Adds one client to the data file named by the first argument and prints the connection details
 * and the first page of clients, after BQConnect has checked the company name and key. Exit code 1
 * means no file was given and 2 an SDK error; other exceptions are not caught here.
 */
using System;
using BillQuickSDK2012;

namespace Example
{
    /// <summary>
    /// Connects to a data file in evaluation mode, adds a client and lists the clients of page 0.
    /// Usage: dotnet run --project example -- BQDemo.mdb [ClientID]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: Example <data file> [ClientID]");
                return 1;
            }
            try
            {
                BQConnect connect = new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH");
                connect.Connect(args[0]);
                Console.WriteLine("Connected to " + connect.DBFileName + " (" + connect.BillQuickCompanyName + ", version " + connect.Version + ")");

                Client client = new Client();
                ClientDataTable newClient = new ClientDataTable();
                // A second argument picks the client ID; running twice with the same ID ends in an
                // SDK error, since the SDK refuses a duplicate client.
                newClient.ClientID = args.Length > 1 ? args[1] : "ACME";
                newClient.ClientCompany = "Acme Engineering";
                newClient.ClientCity = "Springfield";
                client.AddClient(newClient);
                Console.WriteLine("Added client " + newClient.ClientID);

                Console.WriteLine("Pages: " + client.GetTotalPages());
                foreach (ClientDataTable row in client.GetClient(0))
                {
                    Console.WriteLine(row.ClientID + "\t" + row.ClientCompany + "\t" + row.ClientCity + "\t" + row.Status);
                }
                return 0;
            }
            catch (BQSDKException e)
            {
                Console.WriteLine("SDK error " + e.Code + ": " + e.Message);
                return 2;
            }
        }
    }
}
