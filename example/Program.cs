/*
 * Runs commands from standard input, printing the screen after each, until quit.
 */
using System;
using UnityEngine;

Host.Build();
Console.Write(Host.Screen());
string command;
while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
{
    Host.Do(command);
    Console.Write(Host.Screen());
}
Engine.Quit();
