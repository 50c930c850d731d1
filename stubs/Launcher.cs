// Stand-in for the Metropolis launcher, not installed here: it throws at start.
#:property AssemblyName=Branetec.Metropolis.Launcher.exe
#:property PublishAot=false
throw new InvalidOperationException("Metropolis is not installed.");
