#!/bin/sh
# Stand-in for the pay server's service restart batch file: sets the PayServer service in the folder
# that SERVICES_DIR names to Running again. The first jump names how it runs; the last is the visible one.
set -- goto quiet
echo Running > "$SERVICES_DIR/PayServer"
echo "PayServer service restarted ($2)"
exit 0
set -- goto progress
