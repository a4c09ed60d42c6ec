// Stand-in for the card terminal, a device: it plays the terminal on its standard input and output,
// which socat wires to a pseudo-terminal. For each frame STX body ETX check it answers NAK when the
// check character is not the XOR of the body and ETX, else ACK and a response frame with the same
// body. Other bytes (the driver's ACK) it skips.
using System.Collections.Generic;
using System.IO;

static class Program
{
    const byte STX = 0x02, ETX = 0x03, ACK = 0x06, NAK = 0x15;

    static void Main()
    {
        Stream input = System.Console.OpenStandardInput();
        Stream output = System.Console.OpenStandardOutput();
        int b;
        while ((b = input.ReadByte()) >= 0)
        {
            if (b != STX)
                continue;
            var body = new List<byte>();
            while ((b = input.ReadByte()) >= 0 && b != ETX)
                body.Add((byte)b);
            int check = input.ReadByte();
            if (check < 0)
                return;
            byte xor = ETX;
            foreach (byte c in body)
                xor ^= c;
            if (check != xor)
            {
                output.WriteByte(NAK);
            }
            else
            {
                output.WriteByte(ACK);
                output.WriteByte(STX);
                output.Write(body.ToArray(), 0, body.Count);
                output.WriteByte(ETX);
                output.WriteByte(xor);
            }
            output.Flush();
        }
    }
}
