# make test: builds the native stand-ins and the library, then runs the tests.
# make example: builds and runs the example, with the feature-flag stand-in in its output folder.
NATIVE := build/native
EXAMPLE_OUT := build/example
CFLAGS ?= -O2 -Wall

# The kernel32 imports search System32 only, so the stand-ins are found through the loader path.
export LD_LIBRARY_PATH := $(CURDIR)/$(NATIVE)$(if $(LD_LIBRARY_PATH),:$(LD_LIBRARY_PATH))

.PHONY: native test example clean

native: $(NATIVE)/libkernel32.so $(NATIVE)/kernel32.dll.so $(NATIVE)/FeatureFlagHelper.dll

$(NATIVE)/libkernel32.so: stubs/kernel32.c
	mkdir -p $(NATIVE)
	cc $(CFLAGS) -shared -fPIC -o $@ $< -ldl

$(NATIVE)/kernel32.dll.so: $(NATIVE)/libkernel32.so
	ln -sf libkernel32.so $@

$(NATIVE)/FeatureFlagHelper.dll: stubs/FeatureFlagHelper.c
	mkdir -p $(NATIVE)
	cc $(CFLAGS) -shared -fPIC -o $@ $< -ldl

test: native
	dotnet test tests/ObrotroClient.Tests

example: native
	dotnet build example -o $(EXAMPLE_OUT)
	cp $(NATIVE)/FeatureFlagHelper.dll stubs/FeatureFlags.txt $(EXAMPLE_OUT)/
	$(EXAMPLE_OUT)/ObrotroClient.Example

clean:
	rm -rf build src/bin src/obj tests/ObrotroClient.Tests/bin tests/ObrotroClient.Tests/obj example/bin example/obj
