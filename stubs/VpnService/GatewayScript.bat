@echo off
rem Stand-in for the scripts the stand-in gateway (gateway.json) names: the client runs it after a
rem connect as a local script and, downloaded into its RemoteScripts folder, as a remote one.
echo The gateway's %1 script ran.
