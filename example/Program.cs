// The start: loads scene 0 and plays it from the commands typed on standard input (see README).
GameScene.Start();
for (string line = System.Console.ReadLine(); line != null; line = System.Console.ReadLine())
{
    Commands.Run(line);
}
